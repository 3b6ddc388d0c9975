/*
 * Implements the external basic-data interface by passing each load call straight to the matching
 * static query in KdsBasicServiceImpl and returning its list of business objects unchanged.
 */
using System.Collections.Generic;
using GalveVo.kds.service;
using PosTunnel.kds;
using PosTunnel.kds.bo;

namespace GalveVo.kds
{
    /// 餐厅外部服务接口实现
    public class KdsBasicService : IKdsBasicService
    {
        public List<KdsCategoryBO> loadCategory()
        {
            return KdsBasicServiceImpl.queryCategory();
        }
        public List<KdsHallBO> loadHall()
        {
            return KdsBasicServiceImpl.queryHall();
        }
        /// <summary>
        /// The menu list also carries a per-item list of units and prices, built from up to three
        /// unit and price columns.
        /// </summary>
        public List<KdsMenuBO> loadMenu()
        {
            return KdsBasicServiceImpl.queryMenu();
        }

        public List<KdsTableBO> loadTable()
        {
            return KdsBasicServiceImpl.queryTable();
        }

        public List<KdsUserBO> loadUsers()
        {
            return KdsBasicServiceImpl.queryUsers();
        }
    }
}
