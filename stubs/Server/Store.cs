using System.Security.Cryptography;
using System.Text.Json;
using PelmeRex.Models.Models;
using PelmeRex.Models.Request;
using PelmeRex.Models.Response;

namespace PelmeRex.Server;

/// <summary>
/// The back end's in-memory state, loaded from the seed file. Not thread-safe by itself: the API
/// runs one request at a time against it.
/// </summary>
public sealed class Store
{
    public const int LogPageSize = 20;

    private readonly Seed _data;
    private readonly TimeSpan _tokenLifetime;
    private readonly Dictionary<string, Session> _sessions = new();
    private int _lastGeofenceId;

    private Store(Seed data, TimeSpan tokenLifetime)
    {
        _data = data;
        _tokenLifetime = tokenLifetime;
    }

    public static Store Load(string seedPath, TimeSpan tokenLifetime)
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            PropertyNamingPolicy = null,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };
        var data = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), options)
            ?? throw new InvalidDataException($"{seedPath} holds no seed");
        // Whole minutes, so the device times keep their distance to the present.
        var shift = TimeSpan.FromMinutes(Math.Floor((DateTime.Now - data.Now).TotalMinutes));
        foreach (var device in data.Devices)
        {
            device.LatestContact += shift;
            device.Logs.ForEach(l => l.LogDate += shift);
            device.Lora.ExactLocation?.UpdateDate += shift;
            device.Lora.GSMLocation?.UpdateDate += shift;
            device.Article9.Success = true;
            device.ActivatedAt = device.Article9.IsActivated ? DateTime.UtcNow : null;
        }
        data.Tickets.ForEach(t => t.Messages ??= new List<TicketMessageModel>());
        return new Store(data, tokenLifetime);
    }

    #region Sessions

    public TokenResponse? Login(string? username, string? password)
    {
        var account = _data.Accounts.FirstOrDefault(a => string.Equals(a.Email, username?.Trim(), StringComparison.OrdinalIgnoreCase));
        if (account == null || account.Password != password)
        {
            return null;
        }
        foreach (var expired in _sessions.Values.Where(s => s.ExpiresUtc <= DateTime.UtcNow).ToList())
        {
            _sessions.Remove(expired.AccessToken);
        }
        var session = new Session(account, NewToken(), NewToken(), DateTime.UtcNow + _tokenLifetime);
        _sessions[session.AccessToken] = session;
        return new TokenResponse(session.AccessToken, "Bearer", session.RefreshToken, session.ExpiresUtc);
    }

    /// <summary>
    /// The session of an "Authorization: Bearer TOKEN" header; null when the token is missing,
    /// unknown, revoked or expired.
    /// </summary>
    public Session? Authenticate(string? authorization)
    {
        const string scheme = "Bearer ";
        if (authorization == null || !authorization.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)
            || !_sessions.TryGetValue(authorization[scheme.Length..].Trim(), out var session))
        {
            return null;
        }
        if (session.ExpiresUtc > DateTime.UtcNow)
        {
            return session;
        }
        _sessions.Remove(session.AccessToken);
        return null;
    }

    /// <summary>
    /// Revokes the refresh token (every session of the account issued with it) and the caller's
    /// access token.
    /// </summary>
    public void Logout(Session caller, string? refreshToken)
    {
        foreach (var session in _sessions.Values.Where(s => s.Account == caller.Account && s.RefreshToken == refreshToken).ToList())
        {
            _sessions.Remove(session.AccessToken);
        }
        _sessions.Remove(caller.AccessToken);
    }

    private static string NewToken() => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32));

    public static string RegisterPhone(Account account, RegisterDeviceRequest request)
    {
        var phone = new Phone
        {
            Id = Guid.NewGuid().ToString("N"),
            DeviceName = request.DeviceName,
            AppVersion = request.AppVersion,
            PlatformID = request.PlatformID,
            PinHash = request.PinHash,
        };
        account.Phones.Add(phone);
        return phone.Id;
    }

    #endregion

    #region Devices

    public IEnumerable<Device> Devices(Account account) => _data.Devices.Where(d => account.DeviceIds.Contains(d.Id));

    public Device? FindDevice(Account account, string? id) => Devices(account).FirstOrDefault(d => d.Id == id);

    /// <summary>
    /// With from and/or to: the logs in that range, oldest first (a route). Otherwise page N
    /// (from 1) of LogPageSize rows, newest first.
    /// </summary>
    public static List<DeviceLogModel> Logs(Device device, int? page, DateTime? from, DateTime? to) =>
        from.HasValue || to.HasValue
            ? device.Logs.Where(l => l.LogDate >= (from ?? DateTime.MinValue) && l.LogDate <= (to ?? DateTime.MaxValue)).OrderBy(l => l.LogDate).ToList()
            : device.Logs.OrderByDescending(l => l.LogDate).Skip((Math.Max(page ?? 1, 1) - 1) * LogPageSize).Take(LogPageSize).ToList();

    public static DevicePositionResponse Position(Device device)
    {
        Expire(device);
        device.Position.IsSubscribed = device.Article9.IsSubscribed;
        return device.Position;
    }

    public static Article9Response Article9(Device device)
    {
        Expire(device);
        var state = device.Article9;
        return new Article9Response
        {
            Success = true,
            IsEnabled = state.IsEnabled,
            IsActivated = state.IsActivated,
            IsSubscribed = state.IsSubscribed,
            AvailableTime = TimeLeft(device),
        };
    }

    /// <summary>
    /// Article 9 mode on (arms an article 9 fence at the current position) or off.
    /// </summary>
    public static UpdateArticle9Response SetArticle9(Device device, bool activate)
    {
        Expire(device);
        string? error = null;
        if (!device.Article9.IsEnabled)
        {
            error = "Artikel 9 is niet beschikbaar voor dit apparaat.";
        }
        else if (activate && !device.Article9.IsActivated)
        {
            if (TimeLeft(device) <= 0)
            {
                error = "Er is geen bewakingstijd meer beschikbaar.";
            }
            else
            {
                device.Article9.IsActivated = true;
                device.ActivatedAt = DateTime.UtcNow;
                Arm(device, true);
            }
        }
        else if (!activate)
        {
            Deactivate(device);
        }
        return new UpdateArticle9Response { Success = error == null, ErrorMessage = error };
    }

    /// <summary>
    /// Ends article 9 mode and removes whatever fence is armed.
    /// </summary>
    public static void ResetArticle9(Device device)
    {
        Deactivate(device);
        Disarm(device);
    }

    /// <summary>
    /// No fence armed: arms a quick fence at the device's position and subscribes. Otherwise
    /// removes the fence (ending article 9 mode if it was that fence) and unsubscribes.
    /// </summary>
    public static void ToggleQuickFence(Device device)
    {
        var armed = device.Position.ArmLatitude.HasValue;
        if (armed)
        {
            ResetArticle9(device);
        }
        else
        {
            Arm(device, false);
        }
        device.Article9.IsSubscribed = !armed;
    }

    private static void Arm(Device device, bool isArticle9)
    {
        device.Position.ArmLatitude = device.Position.Latitude;
        device.Position.ArmLongiude = device.Position.Longitude;
        device.Position.IsArticle9 = isArticle9;
    }

    private static void Disarm(Device device)
    {
        device.Position.ArmLatitude = null;
        device.Position.ArmLongiude = null;
        device.Position.IsArticle9 = false;
    }

    /// <summary>
    /// Books the guarding time used and drops the article 9 fence.
    /// </summary>
    private static void Deactivate(Device device)
    {
        if (!device.Article9.IsActivated)
        {
            return;
        }
        device.Article9.AvailableTime = TimeLeft(device);
        device.Article9.IsActivated = false;
        device.ActivatedAt = null;
        if (device.Position.IsArticle9)
        {
            Disarm(device);
        }
    }

    private static void Expire(Device device)
    {
        if (TimeLeft(device) <= 0)
        {
            Deactivate(device);
        }
    }

    /// <summary>
    /// The guarding time left in seconds; null (unlimited) when the seed gives none.
    /// </summary>
    private static double? TimeLeft(Device device) =>
        device.Article9.AvailableTime is double available && device.ActivatedAt is DateTime since
            ? Math.Max(0, Math.Round(available - (DateTime.UtcNow - since).TotalSeconds))
            : device.Article9.AvailableTime;

    #endregion

    #region Geofences and POIs

    public GeofenceModel? FindGeofence(Account account, string id) =>
        Devices(account).SelectMany(d => d.Geofences).FirstOrDefault(g => g.Id == id);

    /// <summary>
    /// Creates (no Id; DeviceId names one of the account's devices) or replaces a fence; false
    /// when the fence or device is unknown or the polygon has fewer than three corners.
    /// </summary>
    public bool SaveGeofence(Account account, GeofenceModel model)
    {
        var isNew = string.IsNullOrEmpty(model.Id);
        var device = isNew ? FindDevice(account, model.DeviceId) : Devices(account).FirstOrDefault(d => d.Geofences.Any(g => g.Id == model.Id));
        if (device == null || model.Positions is not { Count: >= 3 })
        {
            return false;
        }
        model.DeviceId = device.Id;
        model.GeofenceTypeId = model.GeofenceTypeId is >= 1 and <= 3 ? model.GeofenceTypeId : 3;
        if (isNew)
        {
            var ids = _data.Devices.SelectMany(d => d.Geofences).Select(g => g.Id).ToHashSet();
            while (ids.Contains($"g{++_lastGeofenceId}")) { }
            model.Id = $"g{_lastGeofenceId}";
            device.Geofences.Add(model);
        }
        else
        {
            device.Geofences[device.Geofences.FindIndex(g => g.Id == model.Id)] = model;
        }
        return true;
    }

    public bool DeleteGeofence(Account account, string id) =>
        Devices(account).Any(d => d.Geofences.RemoveAll(g => g.Id == id) > 0);

    /// <summary>
    /// Creates (Id 0 gets a new Id) or replaces one of the account's POIs; false when the POI is
    /// unknown or its icon or days are not valid.
    /// </summary>
    public bool SavePoi(Account account, POIModel model)
    {
        var index = account.Pois.FindIndex(p => p.Id == model.Id);
        if (!Enum.IsDefined(model.Icon) || model.SelectedDays is { Length: not 7 } || (model.Id != 0 && index < 0))
        {
            return false;
        }
        if (model.Id == 0)
        {
            model.Id = _data.Accounts.SelectMany(a => a.Pois).Max(p => (int?)p.Id) + 1 ?? 1;
            account.Pois.Add(model);
        }
        else
        {
            account.Pois[index] = model;
        }
        return true;
    }

    #endregion

    #region Tickets

    /// <summary>
    /// An admin sees every ticket, a user the tickets he filed.
    /// </summary>
    public IEnumerable<TicketModel> Tickets(Account account) =>
        _data.Tickets.Where(t => account.Role == 1 || string.Equals(t.EmailAddress, account.Email, StringComparison.OrdinalIgnoreCase));

    public TicketModel? FindTicket(Account account, int id) => Tickets(account).FirstOrDefault(t => t.Id == id);

    /// <summary>
    /// Creates (Id 0) or updates a ticket and appends the Messages it does not hold yet, written
    /// by the account. Only an admin sets the state; a new ticket is open. Null when unknown.
    /// </summary>
    public TicketModel? SaveTicket(Account account, TicketModel model)
    {
        var now = DateTimeOffset.Now;
        var ticket = model.Id > 0 ? FindTicket(account, model.Id) : null;
        if (model.Id > 0 && ticket == null)
        {
            return null;
        }
        if (ticket == null)
        {
            ticket = new TicketModel
            {
                Id = _data.Tickets.Max(t => (int?)t.Id) + 1 ?? 1,
                InsertDate = now,
                EmailAddress = account.Email,
                State = 1,
            };
            _data.Tickets.Add(ticket);
        }
        else
        {
            ticket.UpdateDate = now;
        }
        ticket.Description = model.Description ?? ticket.Description;
        ticket.Type = model.Type is >= 1 and <= 3 ? model.Type : Math.Max(ticket.Type, 1);
        if (account.Role == 1 && model.State is >= 1 and <= 3)
        {
            ticket.State = model.State;
        }
        var device = FindDevice(account, model.DeviceId);
        ticket.DeviceId = device?.Id;
        ticket.DeviceName = device?.DeviceName;

        var messages = ticket.Messages?.ToList() ?? new List<TicketMessageModel>();
        foreach (var message in model.Messages ?? [])
        {
            if (!string.IsNullOrWhiteSpace(message.Message)
                && !messages.Any(m => m.Message == message.Message && m.MessageDate == message.MessageDate))
            {
                messages.Add(new TicketMessageModel
                {
                    Message = message.Message,
                    User = account.Email,
                    MessageDate = message.MessageDate == default ? now : message.MessageDate,
                });
            }
        }
        ticket.Messages = messages;
        return ticket;
    }

    #endregion
}
