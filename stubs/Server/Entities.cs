using System.Text.Json.Serialization;
using PelmeRex.Models.Models;
using PelmeRex.Models.Response;

namespace PelmeRex.Server;

/// <summary>
/// The seed file's shape. The live state is these same objects, changed in place.
/// </summary>
public sealed class Seed
{
    /// <summary>
    /// The moment the seed's device times (contacts, logs, LoRa/GSM fixes) describe; at load they
    /// move so that this moment is now, which keeps today's route current.
    /// </summary>
    public DateTime Now { get; set; }
    public List<Account> Accounts { get; set; } = new();
    public List<Device> Devices { get; set; } = new();
    public List<TicketModel> Tickets { get; set; } = new();
}

public sealed class Account
{
    public string Email { get; set; } = "";
    public string Password { get; set; } = "";
    /// <summary>
    /// 1 = admin, 2 = user.
    /// </summary>
    public int Role { get; set; } = 2;
    public string? PersonalNumber { get; set; }
    public string? PhoneNumber { get; set; }
    public bool EmailNotificationsEnabled { get; set; }
    public bool TrackerEnabled { get; set; }
    public List<string> DeviceIds { get; set; } = new();
    public List<POIModel> Pois { get; set; } = new();
    public List<Phone> Phones { get; set; } = new();
}

/// <summary>
/// A registered phone; its Id is what the app sends back in the "device_id" header.
/// </summary>
public sealed class Phone
{
    public string Id { get; set; } = "";
    public string? DeviceName { get; set; }
    public string? AppVersion { get; set; }
    public int PlatformID { get; set; }
    public string PinHash { get; set; } = "";
    public string? InstallId { get; set; }
}

/// <summary>
/// A tracker. Position holds the current fix and the armed fence (ArmLatitude/ArmLongiude,
/// IsArticle9); Article9 holds the article 9 state and the subscription.
/// </summary>
public sealed class Device
{
    public string Id { get; set; } = "";
    public string DeviceName { get; set; } = "";
    public string Label { get; set; } = "";
    public DateTime? LatestContact { get; set; }
    public int BatteryLevel { get; set; }
    /// <summary>
    /// 1 = online, 2 = offline, 3 = maintenance.
    /// </summary>
    public int DeviceStatus { get; set; }
    public BeaconInfo? BeaconInfo { get; set; }
    public List<DetailRow> Details { get; set; } = new();
    public DevicePositionResponse Position { get; set; } = new();
    public List<DeviceLogModel> Logs { get; set; } = new();
    public Article9Response Article9 { get; set; } = new();
    public LoraDataResponse Lora { get; set; } = new();
    public List<GeofenceModel> Geofences { get; set; } = new();
    public List<DeviceCommand> Commands { get; set; } = new();

    /// <summary>
    /// When article 9 was activated (UTC); the guarding time runs down from then.
    /// </summary>
    [JsonIgnore]
    public DateTime? ActivatedAt { get; set; }

    /// <summary>
    /// The row of GET api/devices (the app's DeviceViewModel).
    /// </summary>
    public object ListRow() => new { Id, DeviceName, Label, LatestContact, BatteryLevel, DeviceStatus, BeaconInfo };
}

public sealed record BeaconInfo(string Id, int Major, int Minor);

public sealed record DetailRow(string Key, string Value);

public sealed record DeviceCommand(string Command, DateTime SentAt);

public sealed record Session(Account Account, string AccessToken, string RefreshToken, DateTime ExpiresUtc);

public sealed record TokenResponse(string AccessToken, string TokenType, string RefreshToken, DateTime ExpirationDate);

public sealed record LoginRequest(string? Username, string? Password);

public sealed record LogoutRequest(string? RefreshToken);

public sealed record PersonalNumberRequest(string? PersonalNumber);

public sealed record PushTokenRequest(string? InstallId);

public sealed record Article9Request(bool IsEnabled);

public sealed record CommandRequest(string? Command);
