/*
 * Describes a transmitter by description and class name, with two subscriber sets: those using it
 * as their main transmitter and those using it for heartbeats.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System.Collections.Generic;
    
    public partial class Transmitters
    {
        /// <summary>
        /// Both sets start empty.
        /// </summary>
        public Transmitters()
        {
            this.SubscribersHeartbeatTransmitter = new HashSet<Subscribers>();
            this.SubscribersTransmitter = new HashSet<Subscribers>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
        public string ClassName { get; set; }
    
        public virtual ICollection<Subscribers> SubscribersHeartbeatTransmitter { get; set; }
        public virtual ICollection<Subscribers> SubscribersTransmitter { get; set; }
    }
}
