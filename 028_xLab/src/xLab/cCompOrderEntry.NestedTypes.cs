/*
 * Declares two private helper types nested in cCompOrderEntry: a small mutable record pairing an
 * id and a code with an added flag, and a three-state enum for a validation outcome.
 */
using System.Windows.Forms;

using xLabShared;
using CommonLib;
using CommonControls;
using MsgBoxOneOfMany;
using Newtonsoft.Json;

using Allies.Security;

using C1.Win.C1FlexGrid;
using prineTia.Framework.General;
using prineTia.Framework;

using MySql.Data.MySqlClient;


using System.Reflection.Emit;
using xLabShared.Samples.RSTable;
using xLabShared.Orders.Enums;
using xLabShared.Partners.Enums;
using xLabShared.Samples;
using xLabShared.Partners.Ontario;
using xLabShared.Partners.Federal;
using xLabShared.Samples.StatusCodes.Remarks;
using xLabShared.Storage;
using xLabShared.Caching;
using xLabShared.Generic;
using xLabShared.ComputedTests.Enums;

using xLabShared.Services.Managers;
using xLab.Printing;



namespace xLab
{
    public partial class cCompOrderEntry: UserControl, IControlInit
    {

        /// <summary>
        /// Holds a numeric id, a text code and whether the item has been added; every property is
        /// freely settable.
        /// </summary>
        private class ReflexActions
        {
            public int ts_id{ get; set;}
            public string ts_code { get; set; }
            public bool added {  get; set; }

         }
       
       /// <summary>
       /// Three states: None (not yet checked), Valid and Failed.
       /// </summary>
       private enum icdValidating
        {
            None,
            Valid,
            Failed
        }


      }
}
