/*
 * Serializable link of a note id, a menu id and an annotateTypeId.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class MenuNoteBO
    {
        public string noteId { get; set; }
        public string menuId { get; set; }
        public string annotateTypeId { get; set; }
    }
}
