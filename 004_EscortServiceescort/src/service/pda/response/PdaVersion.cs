/*
 * Describes an app version: number, file name, download URL and remark.
 */
namespace EscortService.escort.service.pda.response
{
    public class PdaVersion
    {
        public int versionCode { get; set; }

        public string fileName { get; set; }

        public string downLoadUrl { get; set; }

        public string remark { get; set; }
    }
}
