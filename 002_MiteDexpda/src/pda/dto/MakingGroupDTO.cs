/*
 * Plain data holder for a named group, its string flags and its list of MenuNoteDTO entries.
 */
using System.Collections.Generic;

namespace MiteDex.pda.dto {
    public class MakingGroupDTO {
        public string groupName { get; set; }

        public string notesType { get; set; }

        public string additionSingle { get; set; }

        public string additionMust { get; set; }

        public List<MenuNoteDTO> detailList { get; set; }
    }
}
