/*
 * Named command with its predefined texts.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class Commands
    {
        public Commands()
        {
            PredefinedText = new HashSet<PredefinedText>();
        }

        public int IdCommand { get; set; }
        public string? CommandName { get; set; }

        /// <summary>
        /// Declared nullable, yet the constructor sets it to an empty set, so it is null only if
        /// someone assigns null.
        /// </summary>
        public virtual ICollection<PredefinedText>? PredefinedText { get; set; }
    }
}
