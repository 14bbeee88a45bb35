// Does the portal's part: registers what the module's view component needs and renders it at GET /.
using GALREVAN.BaseCategory.Business;
using GALREVAN.BaseService.Entities;
using GALREVAN.Framework.Common;
using GALREVAN.PortalModules.Base.Business;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Weikio.PluginFramework.Abstractions;

// Loads the category list from a JSON file once at startup into an in-memory category service, and
// routes GET / to the component with the raw moduleViewModel query value.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
// The Categories setting names the file relative to the content root; a missing file throws here,
// before the app is built.
var categories = File.ReadAllText(Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["Categories"] ?? "categories.json"));
builder.Services.AddSingleton<IBaseCategoryService>(new InMemoryBaseCategoryService(JsonConvert.DeserializeObject<List<BaseCategoryEntity>>(categories)));
builder.Services.AddSingleton(new TenantSettings { ApplicationId = "example" });
builder.Services.AddSingleton<IPluginCatalog, PluginCatalog>();
builder.Services.AddSingleton<IPortalSettingService, PortalSettingService>();
var app = builder.Build();
app.MapControllers();
app.Run();

public class PluginCatalog : IPluginCatalog { }

public class PortalSettingService : IPortalSettingService { }

public class HomeController : Controller
{
    [HttpGet("/")]
    public IActionResult Index(string moduleViewModel) => ViewComponent("LibrarySearchSideBar", new { moduleViewModel });
}
