// The share service's start (the first commit holds none): its controllers, with the
// "ShareService" configuration section behind the public address.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using VideoOS.ShareService.Configuration;
using VideoOS.ShareService.Services;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddSingleton(builder.Configuration.GetSection("ShareService").Get<ShareServiceConfiguration>() ?? new ShareServiceConfiguration());
builder.Services.AddSingleton<IPublicAddressService, PublicAddressService>();

var app = builder.Build();
app.MapControllers();
app.Run();

public partial class Program
{
}
