// The stand-in for the tracking back end that the PelmeRex app talks to.
// An ASP.NET Core minimal API serving exactly the routes listed at the top of
// PelmeRex.PCL/AppServices.cs from in-memory state loaded from seed.json beside it.
// Address: http://127.0.0.1:5080/ unless --urls or ASPNETCORE_URLS says otherwise.
// Options: --seed FILE (another seed file); environment variable PELMEREX_TOKEN_SECONDS (access
// token lifetime, default 3600).
// Every route but login needs "Authorization: Bearer TOKEN" (401 without); successful calls answer
// 200 with a JSON body, unknown ids 404, unusable input 400.
using Microsoft.AspNetCore.Authorization;
using PelmeRex.Models.Models;
using PelmeRex.Models.Request;
using PelmeRex.Models.Response;

namespace PelmeRex.Server;

public static class Program
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// Builds the server; tests can start it in process (e.g. with "--urls http://127.0.0.1:0")
    /// and read the bound address from app.Urls.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        }
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);

        var store = Store.Load(
            builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"),
            TimeSpan.FromSeconds(builder.Configuration.GetValue("PELMEREX_TOKEN_SECONDS", 3600)));
        // Tests started in process read the stored state through app.Services.
        builder.Services.AddSingleton(store);

        var app = builder.Build();
        var api = app.MapGroup("/api");
        var gate = new SemaphoreSlim(1, 1);

        // One request at a time: checks the bearer token (except on login), runs the handler and
        // writes its answer inside the gate, so no request reads state half-changed.
        api.AddEndpointFilter(async (context, next) =>
        {
            var http = context.HttpContext;
            await gate.WaitAsync();
            try
            {
                if (http.GetEndpoint()?.Metadata.GetMetadata<IAllowAnonymous>() == null)
                {
                    var session = store.Authenticate(http.Request.Headers.Authorization);
                    if (session == null)
                    {
                        return Results.Unauthorized();
                    }
                    http.Items[nameof(Session)] = session;
                }
                if (await next(context) is IResult result)
                {
                    await result.ExecuteAsync(http);
                }
                return Results.Empty;
            }
            finally
            {
                gate.Release();
            }
        });

        // A route on one of the caller's devices answers a value or, after an action, true; 404
        // for any other device.
        IResult OnDevice(Caller me, string id, Func<Device, object> answer) =>
            store.FindDevice(me.Account, id) is { } device ? Results.Ok(answer(device)) : Results.NotFound();

        IResult ActOnDevice(Caller me, string id, Action<Device> action) => OnDevice(me, id, d =>
        {
            action(d);
            return true;
        });

        IResult Done(Action action)
        {
            action();
            return Results.Ok(true);
        }

        #region Account

        api.MapPost("/account/login", (LoginRequest body) =>
            store.Login(body.Username, body.Password) is { } token ? Results.Ok(token) : Results.Unauthorized())
            .AllowAnonymous();

        api.MapPost("/account/logout", (Caller me, LogoutRequest body) => Done(() => store.Logout(me.Session, body.RefreshToken)));

        api.MapGet("/account", (Caller me) => Results.Ok(new AccountDetailsResponse
        {
            PhoneNumber = me.Account.PhoneNumber,
            EmailNotificationsEnabled = me.Account.EmailNotificationsEnabled,
        }));

        api.MapPut("/account", (Caller me, AccountDetailsResponse body) => Done(() =>
        {
            me.Account.PhoneNumber = body.PhoneNumber;
            me.Account.EmailNotificationsEnabled = body.EmailNotificationsEnabled;
        }));

        api.MapGet("/account/role", (Caller me) => Results.Ok(me.Account.Role));

        api.MapPut("/account/personalnumber", (Caller me, PersonalNumberRequest body) =>
            string.IsNullOrWhiteSpace(body.PersonalNumber)
                ? Results.Ok(false)
                : Done(() => me.Account.PersonalNumber = body.PersonalNumber.Trim()));

        api.MapPut("/account/trackerstatus", (Caller me, SetPersonalTrackerStatusRequest body) =>
            Done(() => me.Account.TrackerEnabled = body.IsEnabled));

        #endregion

        #region Phones

        api.MapPost("/phones", (Caller me, RegisterDeviceRequest body) =>
            string.IsNullOrEmpty(body.PinHash)
                ? Results.BadRequest()
                : Results.Ok(new RegisterDeviceResponse { DeviceId = Store.RegisterPhone(me.Account, body) }));

        api.MapPost("/phones/validatepin", (Caller me, ValidatePinRequest body) =>
            Results.Ok(new ValidatePinResponse { Success = me.Phone != null && me.Phone.PinHash == body.PinHash }));

        api.MapPost("/phones/fingerprint", (Caller me) => Results.Ok(me.Phone != null));

        api.MapPost("/phones/pushtoken", (Caller me, PushTokenRequest body) =>
            me.Phone is { } phone ? Done(() => phone.InstallId = body.InstallId) : Results.Ok(false));

        #endregion

        #region Devices

        api.MapGet("/devices", (Caller me) => Results.Ok(store.Devices(me.Account).Select(d => d.ListRow()).ToList()));

        var device = api.MapGroup("/devices/{id}");

        device.MapGet("/details", (Caller me, string id) => OnDevice(me, id, d => d.Details));
        device.MapGet("/position", (Caller me, string id) => OnDevice(me, id, Store.Position));
        device.MapGet("/lora", (Caller me, string id) => OnDevice(me, id, d => d.Lora));
        device.MapGet("/logs", (Caller me, string id, int? page, DateTime? from, DateTime? to) =>
            OnDevice(me, id, d => Store.Logs(d, page, from, to)));

        device.MapGet("/article9", (Caller me, string id) => OnDevice(me, id, Store.Article9));
        device.MapPut("/article9", (Caller me, string id, Article9Request body) =>
            OnDevice(me, id, d => Store.SetArticle9(d, body.IsEnabled)));

        device.MapPost("/article9/reset", (Caller me, string id) => ActOnDevice(me, id, Store.ResetArticle9));
        device.MapPost("/quickfence", (Caller me, string id) => ActOnDevice(me, id, Store.ToggleQuickFence));

        device.MapPost("/subscribe", (Caller me, string id) => OnDevice(me, id, d =>
        {
            d.Article9.IsSubscribed = !d.Article9.IsSubscribed;
            return new SubscribeResponse { Success = true, IsSubscribed = d.Article9.IsSubscribed };
        }));

        device.MapPost("/commands", (Caller me, string id, CommandRequest body) =>
        {
            if (body.Command is not ("reset" or "location"))
            {
                return Results.BadRequest();
            }
            return ActOnDevice(me, id, d => d.Commands.Add(new DeviceCommand(body.Command, DateTime.UtcNow)));
        });

        device.MapGet("/geofences", (Caller me, string id) =>
            OnDevice(me, id, d => new GeofencesResponse { Geofences = d.Geofences }));

        #endregion

        #region Geofences

        api.MapGet("/geofences/{id}", (Caller me, string id) =>
            store.FindGeofence(me.Account, id) is { } fence ? Results.Ok(fence) : Results.NotFound());

        api.MapPost("/geofences", (Caller me, GeofenceModel body) =>
            store.SaveGeofence(me.Account, body) ? Results.Ok(true) : Results.BadRequest());

        api.MapDelete("/geofences/{id}", (Caller me, string id) =>
            store.DeleteGeofence(me.Account, id) ? Results.Ok(true) : Results.NotFound());

        #endregion

        #region POIs

        api.MapGet("/pois", (Caller me) => Results.Ok(me.Account.Pois));

        api.MapPost("/pois", (Caller me, POIModel body) =>
            store.SavePoi(me.Account, body) ? Results.Ok(true) : Results.BadRequest());

        api.MapDelete("/pois/{id:int}", (Caller me, int id) =>
            me.Account.Pois.RemoveAll(p => p.Id == id) > 0 ? Results.Ok(true) : Results.NotFound());

        #endregion

        #region Tickets

        api.MapGet("/tickets", (Caller me) => Results.Ok(store.Tickets(me.Account).ToList()));

        api.MapGet("/tickets/{id:int}", (Caller me, int id) =>
            store.FindTicket(me.Account, id) is { } ticket ? Results.Ok(ticket) : Results.NotFound());

        api.MapPost("/tickets", (Caller me, TicketModel body) =>
            store.SaveTicket(me.Account, body) is { } ticket ? Results.Ok(ticket) : Results.NotFound());

        api.MapPut("/tickets/{id:int}", (Caller me, int id, TicketModel body) =>
        {
            body.Id = id;
            return store.SaveTicket(me.Account, body) is { } ticket ? Results.Ok(ticket) : Results.NotFound();
        });

        api.MapGet("/tickets/{id:int}/messages", (Caller me, int id) =>
            store.FindTicket(me.Account, id) is { } ticket ? Results.Ok(ticket.Messages) : Results.NotFound());

        #endregion

        return app;
    }
}

/// <summary>
/// The signed-in caller of a route: the session the endpoint filter found for the bearer token,
/// and the phone named by the "device_id" header (null when that phone is not registered).
/// </summary>
public sealed class Caller
{
    private readonly HttpContext _http;

    private Caller(HttpContext http) => _http = http;

    public Session Session => (Session)_http.Items[nameof(Session)]!;

    public Account Account => Session.Account;

    public Phone? Phone => Account.Phones.FirstOrDefault(p => p.Id == _http.Request.Headers["device_id"].ToString());

    public static ValueTask<Caller?> BindAsync(HttpContext http) => ValueTask.FromResult<Caller?>(new Caller(http));
}
