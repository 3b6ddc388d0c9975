/*
 * Shop record as the cloud server sends and receives it, with module authorizations in
 * empowerData; StoreService maps it to and from SysShop.
 */
using System;
using System.Collections.Generic;

namespace EscortService.escort.cloud.bo {
    [Serializable]
    public class ShopBO {
        public int userId { get; set; }
        public string macSerial { get; set; }
        public string name { get; set; }
        public string contact { get; set; }
        public string contactPhone { get; set; }
        public string address { get; set; }
        public string version { get; set; }
        public List<EmpowerBO> empowerData { get; set; }
    }
}
