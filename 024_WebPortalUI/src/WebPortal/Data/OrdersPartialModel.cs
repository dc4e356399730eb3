/*
 * Holds the read-only settings of one entry in an orders partial view. Its helper properties
 * return ready-made markup fragments: an inline display:none style when hidden, the active class
 * when active, and disabled unless enabled.
 */
using System;

namespace WebPortal.Data
{
    public class OrdersPartialModel
    {
        public string Tag { get; }
        public string Title { get; }
        public string Page { get; }
        public string Icon { get; }
        public bool Visible { get; } = true;
        public bool Active { get; }
        public bool Enable { get; }

        /// <summary>
        /// Enable defaults to false, so an entry renders as disabled unless enable_ is passed as
        /// true. The constructor also overwrites Visible's initializer.
        /// </summary>
        public OrdersPartialModel(string tag_, string title_, string page_, string icon_, bool visible_ = true, bool active_ = false, bool enable_ = false)
        {
            Tag = tag_;
            Title = title_;
            Page = page_;
            Icon = icon_;
            Visible = visible_;
            Active = active_;
            Enable = enable_;
        }

        public string IsVisible
        {
            get => Visible ? String.Empty : "style=\"display:none;\"";
        }

        public string IsActive
        {
            get => Active ? "active" : String.Empty;
        }

        public string IsDisabled
        {
            get => Enable ? String.Empty : "disabled";
        }
    }

}
