/*
 * A base category entity plus the document count copied from its matching search group.
 */
using GALREVAN.BaseService.Entities;

namespace GALREVAN.OPACModules.LibrarySearchSideBar.Models
{
    public class LibraryBaseCategoryEntity : BaseCategoryEntity
    {
        public int NumberOfCount { get; set; }
    }
}
