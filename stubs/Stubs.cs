// Stand-in for the portal's framework, its base category service and the plugin catalog, which
// can't be had here: only the members the module calls. InMemoryBaseCategoryService takes the
// place of the base category service's server.
using GALREVAN.BaseCategories.Models;
using GALREVAN.BaseService.Entities;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Base.Business;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;

namespace Weikio.PluginFramework.Abstractions
{
    /// <summary>
    /// Gives the module the types it compiles against, with logic only in AutoMap,
    /// BaseModuleComponent and InMemoryBaseCategoryService; IPluginCatalog here has no members,
    /// unlike the Weikio.PluginFramework interface, which declares members for initializing a
    /// catalog and getting its plugins.
    /// </summary>
    public interface IPluginCatalog { }
}

namespace GALREVAN.PortalModules.Base.Business
{
    public interface IPortalSettingService { }
}

namespace GALREVAN.Framework.Common
{
    public class TenantSettings
    {
        public string ApplicationId { get; set; }
    }

    public static class AutoMapExtensions
    {
        public static TDestination AutoMap<TSource, TDestination>(this TSource source)
        {
            return JsonConvert.DeserializeObject<TDestination>(JsonConvert.SerializeObject(source));
        }
    }
}

namespace GALREVAN.Framework.MvcModules
{
    public class ModuleViewModel
    {
        public Dictionary<string, string> ModuleConfig { get; set; }
    }

    public abstract class BaseModuleComponent : ViewComponent
    {
        private readonly TenantSettings _tenantSettings;

        protected BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSettings)
        {
            _tenantSettings = tenantSettings;
        }

        public abstract Task<IViewComponentResult> InvokeAsync(string moduleViewModel);

        protected Task<ModuleViewModel> Process(string moduleViewModel)
        {
            return Task.FromResult(JsonConvert.DeserializeObject<ModuleViewModel>(moduleViewModel));
        }

        protected string GetMetaFieldValue(Dictionary<string, string> config, string name, string defaultValue)
        {
            return config?.GetValueOrDefault(name) ?? defaultValue;
        }

        protected string GetApplicationId()
        {
            return _tenantSettings.ApplicationId;
        }

        protected string GetViewPath(ModuleViewModel viewModel, string moduleName, string viewName)
        {
            return $"~/Views/{moduleName}/{viewName}";
        }
    }
}

namespace GALREVAN.BaseService.Entities
{
    public class BaseCategoryEntity
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int Order { get; set; }
        public bool IsActive { get; set; }
    }
}

namespace GALREVAN.BaseCategories.Models
{
    public class BaseCategoryQueryModel
    {
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string Sort { get; set; }
        public string Type { get; set; }
        public bool? IsActive { get; set; }
    }
}

namespace GALREVAN.BaseCategory.Business
{
    public class PagedResult<T>
    {
        public List<T> Content { get; set; }
    }

    public interface IBaseCategoryService
    {
        Task<PagedResult<BaseCategoryEntity>> GetAllAsync(string applicationId, string type, BaseCategoryQueryModel query);
    }

    public class InMemoryBaseCategoryService : IBaseCategoryService
    {
        private readonly List<BaseCategoryEntity> _categories;

        public InMemoryBaseCategoryService(List<BaseCategoryEntity> categories)
        {
            _categories = categories;
        }

        public Task<PagedResult<BaseCategoryEntity>> GetAllAsync(string applicationId, string type, BaseCategoryQueryModel query)
        {
            var sortBy = typeof(BaseCategoryEntity).GetProperty(query.Sort.Substring(1));
            var categories = _categories.Where(x => x.Type == type && (query.IsActive == null || x.IsActive == query.IsActive));
            categories = query.Sort.StartsWith("-") ? categories.OrderByDescending(sortBy.GetValue) : categories.OrderBy(sortBy.GetValue);
            return Task.FromResult(new PagedResult<BaseCategoryEntity>
            {
                Content = categories.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToList()
            });
        }
    }
}

namespace GALREVAN.SearchService.Business
{
    public class PaginationGroup
    {
        public List<GroupCount> GroupCounts { get; set; }
    }

    public class GroupCount
    {
        public string GroupKey { get; set; }
        public long? DocCount { get; set; }
    }
}
