/*
 * String settings that buildOrderConfig parses as whole minutes, with the Box variants used for
 * tableType 2.
 */
namespace EscortService.escort.service.model.kds
{
    public class KdsConfig
    {
        public string warnType { set; get; }
        public string makeTime { set; get; }
        public string preWarn { set; get; }
        public string tryWarn { set; get; }
        public string makeTimeBox { set; get; }
        public string preWarnBox { set; get; }
        public string tryWarnBox { set; get; }
    }
}
