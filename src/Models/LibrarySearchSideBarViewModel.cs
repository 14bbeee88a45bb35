/*
 * Carries the module base data plus the sidebar's category type, counted categories and search
 * group counts.
 */
using GALREVAN.BaseService.Entities;
using GALREVAN.Framework.MvcModules;
using GALREVAN.SearchService.Business;
using System;
using System.Collections.Generic;

namespace GALREVAN.OPACModules.LibrarySearchSideBar.Models
{
   public class LibrarySearchSideBarViewModel : ModuleViewModel
    {
        public string Type { get; set; }
        public List<LibraryBaseCategoryEntity> Categories { get; set; }
        public PaginationGroup PaginationGroup { get; set; }
    }
}
