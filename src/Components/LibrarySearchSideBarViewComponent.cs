/*
 * Builds the library search sidebar by processing the serialized module model, mapping it to the
 * sidebar model and reading a category type from its config. When a type is set, it loads the
 * active categories of that type and parses a JSON pagination group from the config. Each category
 * then takes the document count of the group whose key matches its code. The model then goes to
 * the resolved sidebar view.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using GALREVAN.BaseCategories.Models;
using GALREVAN.BaseCategory.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.OPACModules.LibrarySearchSideBar.Models;
using GALREVAN.PortalModules.Base.Business;
using System;
using System.Linq;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.OPACModules.LibrarySearchSideBar.Components
{
    public class LibrarySearchSideBarViewComponent : BaseModuleComponent
    {
        private readonly IBaseCategoryService _baseCategoryService;
       
        public LibrarySearchSideBarViewComponent(IServiceProvider serviceProvider,
                                   IPluginCatalog pluginCatalog,
                                  IPortalSettingService portalSettingService,
                                  TenantSettings tenantSetting,
                                  IBaseCategoryService baseCategoryService) : base(serviceProvider, pluginCatalog, portalSettingService ,tenantSetting)
        {
            _baseCategoryService = baseCategoryService;
        }

        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = await Process(moduleViewModel);
            var librarySearchSideBarViewModel = viewModel.AutoMap<ModuleViewModel, LibrarySearchSideBarViewModel>();

            // Type comes from the module config with an empty string as the fallback; when it is
            // empty no categories are loaded, and the view gets null Categories and
            // PaginationGroup.
            librarySearchSideBarViewModel.Type = GetMetaFieldValue(viewModel.ModuleConfig, "Type", "");

            if (!string.IsNullOrEmpty(librarySearchSideBarViewModel.Type))
            {
                // Only the first page of 20 active categories, sorted by "+Order", is requested.
                var baseCategories = await _baseCategoryService.GetAllAsync(GetApplicationId(), librarySearchSideBarViewModel.Type, new BaseCategoryQueryModel()
                {
                    CurrentPage = 1,
                    PageSize = 20,
                    Sort = "+Order",
                    Type = librarySearchSideBarViewModel.Type,
                    IsActive = true
                });

                // When the service returns null, Categories stays null and the count step below is
                // skipped.
                if (baseCategories != null)
                {
                    librarySearchSideBarViewModel.Categories = baseCategories.Content.Select(x =>
                    {
                        return x.AutoMap<BaseService.Entities.BaseCategoryEntity, LibraryBaseCategoryEntity>();
                    }).ToList();
                }

                var paginationGroup = GetMetaFieldValue(viewModel.ModuleConfig, "PaginationGroup", "");
                if(!string.IsNullOrEmpty(paginationGroup))
                {
                    // The config value must be JSON for a PaginationGroup; malformed JSON makes
                    // DeserializeObject throw.
                    librarySearchSideBarViewModel.PaginationGroup = JsonConvert.DeserializeObject<SearchService.Business.PaginationGroup>(paginationGroup);
                }

                if(librarySearchSideBarViewModel.Categories != null && librarySearchSideBarViewModel.PaginationGroup != null && librarySearchSideBarViewModel.PaginationGroup.GroupCounts.Any())
                {
                    foreach (var item in librarySearchSideBarViewModel.Categories)
                    {
                        // Keys match codes ignoring case, so group "Book" counts for code "BOOK";
                        // the first matching group wins, and unmatched categories keep
                        // NumberOfCount at 0.
                        var groupCount = librarySearchSideBarViewModel.PaginationGroup.GroupCounts.FirstOrDefault(x => x.GroupKey.Equals(item.Code, StringComparison.OrdinalIgnoreCase));
                        if (groupCount != null)
                        {
                            // A null DocCount becomes 0 before the cast to int.
                            item.NumberOfCount =(int)groupCount.DocCount.GetValueOrDefault();
                        }
                    }
                }
            }

            var viewPath = this.GetViewPath(viewModel, "LibrarySearchSideBar", "LibrarySearchSideBar.cshtml");
            return View(viewPath, librarySearchSideBarViewModel);
        }
    }
}
