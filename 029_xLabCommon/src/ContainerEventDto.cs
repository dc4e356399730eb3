/*
 * Plain data holder for one event on a container: the event kind, when it happened, nullable keys,
 * free-text notes and an edit status.
 */
using MySqlClient;
using System;
using xLab.Enums;

namespace xLab.Common
{
    public class ContainerEventDto
    {
        public int? idx { get; set; }
        public int? contidx { get; set; }    
        public DateTime timestamp { get; set; } 
        public int? by { get; set; }    
        public eConnectionEvent item_event { get; set; }    
        public string notes { get; set; }
        public eStatus Status { get; set; }


    }
}
