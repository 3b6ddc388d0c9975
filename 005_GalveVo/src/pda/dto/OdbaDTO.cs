using SqlSugar;

namespace GalveVo.pda.dto
{
    /*
obid	INT	IDENTITY	自动编号.　
oboi	INT		对应的台位的身份标识.
oban	INT		餐位值【0..199】.
obtyp	INT		0 就餐,1  外卖 , 2 外卖自提 , 3 打包带走 , 4 预订,5宴会单
obodm	CHAR(15)		单号.
obpi	INT		PMS房表ID.
obdt	SMALLDATETIME		点菜时间.
obrao	MEMO		备忘.
obgd	CHAR(15)		挂单状态 - 8：已挂帐.
obmm	CHAR(1000)		备注－存放临时项目集合．
aodptag	INT		诉让标识.

    */
    [SugarTable("Odba")]
    public class OdbaDTO
    {
        /// <summary>
        /// obid is assigned by the database. obdt is held as text although the notes list it as
        /// SMALLDATETIME.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int obid { get; set; }
        public int oboi { get; set; }
        /// <summary>
        /// The notes above give 0..199 for oban, but the int property does not enforce that range.
        /// </summary>
        public int oban { get; set; }
        public int obtyp { get; set; }
        public string obodm { get; set; }
        public int obpi { get; set; }
        public string obdt { get; set; }
        public string obrao { get; set; }
        public string obgd { get; set; }
        public string obmm { get; set; }
        public int aodptag { get; set; }
        public int recordUpdated { get; set; }
    }


}
