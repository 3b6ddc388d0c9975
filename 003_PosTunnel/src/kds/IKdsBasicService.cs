/*
 * Declares five loaders that each return a list of KDS reference data: menus, categories, halls,
 * tables and users.
 */
using System.Collections.Generic;
using PosTunnel.kds.bo;

namespace PosTunnel.kds
{
    public interface IKdsBasicService
    {
        List<KdsMenuBO> loadMenu();

        List<KdsCategoryBO> loadCategory();

        List<KdsHallBO> loadHall();

        List<KdsTableBO> loadTable();

        List<KdsUserBO> loadUsers();
    }
}
