/*
 * Plain data holders for order-entry questions: a question row, the row linking a question to a
 * test, a built answer control with its label and choices, and the parsed Tag of such a control.
 * They carry no logic. Every string starts empty rather than null and every Status starts at New,
 * so new objects can be read without null checks on those members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>An Ask-at-Order-Entry question (table aoeq).</summary>
    public class AoeQuestionDto
    {
        public int? idx { get; set; } = null;
        public long aoe_uid { get; set; }
        public string aoecode { get; set; } = string.Empty;
        public string aoequestion { get; set; } = string.Empty;
        public string aoetype { get; set; } = string.Empty;
        public string aoeoptions { get; set; } = string.Empty;
        public bool aoeshared { get; set; } = false;
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>A question asked for a test (table aoetest).</summary>
    public class AoeTestDto
    {
        public int? idx { get; set; } = null;
        public int aoeq_idx { get; set; }
        public int? testid { get; set; } = null;
        public bool required { get; set; } = false;
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>The answer control of a question and the choices its options name.</summary>
    public class Options
    {
        /// <summary>
        /// Each instance gets its own list, so adding choices to one Options never changes another.
        /// </summary>
        public List<string> oChoices { get; set; } = new List<string>();
        public string oDefault { get; set; } = string.Empty;
        public string oTriggerValue { get; set; } = string.Empty;
        public string oAoe { get; set; } = string.Empty;
        public string oAoeCode { get; set; } = string.Empty;
        /// <summary>
        /// The control, its type and its label all start null and nothing here sets them, so
        /// readers must check them first.
        /// </summary>
        public Control oControl { get; set; } = null;
        public Type oControlType { get; set; } = null;
        public Label oLable { get; set; } = null;
    }

    /// <summary>What an answer control's Tag holds: "aoecode|testcode|required".</summary>
    public class ControlTag
    {
        public string aoecode { get; set; } = string.Empty;
        public string testcode { get; set; } = string.Empty;
        public bool required { get; set; } = false;
    }
}
