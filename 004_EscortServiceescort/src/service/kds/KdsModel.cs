/*
 * Holds a category id, an optional auto-remind value and a list of device codes.
 */
using System.Collections.Generic;

namespace EscortService.escort.service.kds
{
    public class KdsModel
    {
        public string cateId { set; get; }
        public int? autoRemind { set; get; }
        public List<string> deviceCodes { set; get; }
    }
}
