using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PelmeRex.Models.Models;
using PelmeRex.Models.Request;
using PelmeRex.Models.Response;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Models;

namespace PelmeRex.PCL
{
    /// <summary>
    /// The back end's API. Every call but Login goes through HttpHelper.SendAsync, which sends the
    /// bearer token and the "device_id" header and gives default on any failure.
    /// Routes, relative to HttpHelper.BaseUri:
    ///   POST   api/account/login                  { Username, Password } -> AuthenticationToken
    ///   POST   api/account/logout                 { RefreshToken }
    ///   GET    api/account                        -> AccountDetailsResponse
    ///   PUT    api/account                        { PhoneNumber, EmailNotificationsEnabled }
    ///   GET    api/account/role                   -> int (1 = admin)
    ///   PUT    api/account/personalnumber         { PersonalNumber } -> bool
    ///   PUT    api/account/trackerstatus          SetPersonalTrackerStatusRequest
    ///   POST   api/phones                         RegisterDeviceRequest -> RegisterDeviceResponse
    ///   POST   api/phones/validatepin             ValidatePinRequest -> ValidatePinResponse
    ///   POST   api/phones/fingerprint             -> bool
    ///   POST   api/phones/pushtoken               { InstallId }
    ///   GET    api/devices                        -> DeviceViewModel[]
    ///   GET    api/devices/{id}/details           -> DeviceDetailModel[] (Key, Value)
    ///   GET    api/devices/{id}/position          -> DevicePositionResponse
    ///   GET    api/devices/{id}/lora              -> LoraDataResponse
    ///   GET    api/devices/{id}/logs?page=N       -> DeviceLogModel[] (pages start at 1)
    ///   GET    api/devices/{id}/logs?from=F&amp;to=T  -> DeviceLogModel[]
    ///   GET    api/devices/{id}/article9          -> Article9Response
    ///   PUT    api/devices/{id}/article9          { IsEnabled } -> UpdateArticle9Response
    ///   POST   api/devices/{id}/article9/reset    -> bool
    ///   POST   api/devices/{id}/quickfence        -> bool (sets a fence, or removes the one set)
    ///   POST   api/devices/{id}/subscribe         -> SubscribeResponse
    ///   POST   api/devices/{id}/commands          { Command } -> bool
    ///   GET    api/devices/{id}/geofences         -> GeofencesResponse
    ///   GET    api/geofences/{id}                 -> GeofenceModel
    ///   POST   api/geofences                      GeofenceModel (new without Id) -> bool
    ///   DELETE api/geofences/{id}                 -> bool
    ///   GET    api/pois                           -> POIModel[]
    ///   POST   api/pois                           POIModel (new with Id 0) -> bool
    ///   DELETE api/pois/{id}                      -> bool
    ///   GET    api/tickets                        -> TicketModel[]
    ///   GET    api/tickets/{id}                   -> TicketModel
    ///   POST   api/tickets                        TicketModel -> TicketModel
    ///   PUT    api/tickets/{id}                   TicketModel -> TicketModel
    ///   GET    api/tickets/{id}/messages          -> TicketMessageModel[]
    /// </summary>
    internal static class AppServices
    {
        private static readonly HttpClient _client = new HttpClient { BaseAddress = HttpHelper.BaseUri };

        #region Account

        /// <summary>
        /// Posts the credentials directly: SendAsync checks the token first, and this call is what
        /// renews it. Null when the credentials are refused or the server cannot be reached.
        /// </summary>
        internal static async Task<AuthenticationToken> Login(string username, string password)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(new { Username = username, Password = password }), Encoding.UTF8, "application/json");
                var response = await _client.PostAsync("api/account/login", content);
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                var token = JsonConvert.DeserializeObject<AuthenticationToken>(await response.Content.ReadAsStringAsync());
                token.ExpirationDate = token.ExpirationDate.ToUniversalTime();
                return token;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
                return null;
            }
        }

        internal static Task Logout(string refreshToken) =>
            _client.SendAsync<bool>(HttpMethod.Post, "api/account/logout", new { RefreshToken = refreshToken });

        internal static Task<AccountDetailsResponse> GetAccountDetails() =>
            _client.SendAsync<AccountDetailsResponse>(HttpMethod.Get, "api/account");

        internal static Task UpdateAccountDetails(string phoneNumber, bool emailNotification) =>
            _client.SendAsync<bool>(HttpMethod.Put, "api/account", new AccountDetailsResponse { PhoneNumber = phoneNumber, EmailNotificationsEnabled = emailNotification });

        internal static Task<int> GetRole() =>
            _client.SendAsync<int>(HttpMethod.Get, "api/account/role");

        internal static Task<bool> UpdatePersonalNumber(string personalNumber) =>
            _client.SendAsync<bool>(HttpMethod.Put, "api/account/personalnumber", new { PersonalNumber = personalNumber });

        internal static Task SetPersonalTrackerStatus(SetPersonalTrackerStatusRequest request) =>
            _client.SendAsync<bool>(HttpMethod.Put, "api/account/trackerstatus", request);

        #endregion

        #region Phone

        internal static Task<RegisterDeviceResponse> RegisterDevice(RegisterDeviceRequest request) =>
            _client.SendAsync<RegisterDeviceResponse>(HttpMethod.Post, "api/phones", request);

        internal static Task<ValidatePinResponse> ValidatePin(ValidatePinRequest request) =>
            _client.SendAsync<ValidatePinResponse>(HttpMethod.Post, "api/phones/validatepin", request);

        internal static Task<bool> SignInWithTouchId() =>
            _client.SendAsync<bool>(HttpMethod.Post, "api/phones/fingerprint");

        internal static Task RegisterPushToken(string installId) =>
            _client.SendAsync<bool>(HttpMethod.Post, "api/phones/pushtoken", new { InstallId = installId });

        #endregion

        #region Devices

        internal static Task<List<DeviceViewModel>> GetDevices() =>
            _client.SendAsync<List<DeviceViewModel>>(HttpMethod.Get, "api/devices");

        internal static Task<List<DeviceDetailModel>> GetDeviceDetails(string deviceId) =>
            _client.SendAsync<List<DeviceDetailModel>>(HttpMethod.Get, $"api/devices/{deviceId}/details");

        internal static Task<DevicePositionResponse> GetDevicePosition(string deviceId) =>
            _client.SendAsync<DevicePositionResponse>(HttpMethod.Get, $"api/devices/{deviceId}/position");

        internal static Task<LoraDataResponse> GetLoraData(string deviceId) =>
            _client.SendAsync<LoraDataResponse>(HttpMethod.Get, $"api/devices/{deviceId}/lora");

        internal static Task<List<DeviceLogModel>> GetDeviceLogs(string deviceId, int pageIndex) =>
            _client.SendAsync<List<DeviceLogModel>>(HttpMethod.Get, $"api/devices/{deviceId}/logs?page={pageIndex}");

        internal static Task<List<DeviceLogModel>> GetDeviceLogs(string deviceId, DateTime from, DateTime to) =>
            _client.SendAsync<List<DeviceLogModel>>(HttpMethod.Get, $"api/devices/{deviceId}/logs?from={Uri.EscapeDataString(from.ToString("s"))}&to={Uri.EscapeDataString(to.ToString("s"))}");

        internal static Task<Article9Response> GetArticle9Data(string deviceId) =>
            _client.SendAsync<Article9Response>(HttpMethod.Get, $"api/devices/{deviceId}/article9");

        internal static Task<UpdateArticle9Response> UpdateArticle9(string deviceId, bool isEnabled) =>
            _client.SendAsync<UpdateArticle9Response>(HttpMethod.Put, $"api/devices/{deviceId}/article9", new { IsEnabled = isEnabled });

        internal static Task ResetArticle9(string deviceId) =>
            _client.SendAsync<bool>(HttpMethod.Post, $"api/devices/{deviceId}/article9/reset");

        internal static Task<bool> EditQuickFence(string deviceId) =>
            _client.SendAsync<bool>(HttpMethod.Post, $"api/devices/{deviceId}/quickfence");

        internal static Task<SubscribeResponse> Subscribe(string deviceId) =>
            _client.SendAsync<SubscribeResponse>(HttpMethod.Post, $"api/devices/{deviceId}/subscribe");

        internal static Task<bool> SendCommand(string deviceId, string command) =>
            _client.SendAsync<bool>(HttpMethod.Post, $"api/devices/{deviceId}/commands", new { Command = command });

        #endregion

        #region Geofences

        internal static Task<GeofencesResponse> GetGeofences(string deviceId) =>
            _client.SendAsync<GeofencesResponse>(HttpMethod.Get, $"api/devices/{deviceId}/geofences");

        internal static Task<GeofenceModel> GetGeofence(string geofenceId) =>
            _client.SendAsync<GeofenceModel>(HttpMethod.Get, $"api/geofences/{geofenceId}");

        internal static Task<bool> UpdateGeofence(GeofenceModel model) =>
            _client.SendAsync<bool>(HttpMethod.Post, "api/geofences", model);

        internal static Task DeleteGeofence(string geofenceId) =>
            _client.SendAsync<bool>(HttpMethod.Delete, $"api/geofences/{geofenceId}");

        #endregion

        #region POI

        internal static Task<List<POIModel>> GetPOIs() =>
            _client.SendAsync<List<POIModel>>(HttpMethod.Get, "api/pois");

        internal static Task<bool> UpdatePOI(POIModel model) =>
            _client.SendAsync<bool>(HttpMethod.Post, "api/pois", model);

        internal static Task<bool> DeletePOI(int id) =>
            _client.SendAsync<bool>(HttpMethod.Delete, $"api/pois/{id}");

        #endregion

        #region Tickets

        internal static Task<List<TicketModel>> GetTickets() =>
            _client.SendAsync<List<TicketModel>>(HttpMethod.Get, "api/tickets");

        internal static Task<TicketModel> GetTicket(int id) =>
            _client.SendAsync<TicketModel>(HttpMethod.Get, $"api/tickets/{id}");

        internal static Task InsertTicket(TicketModel model) =>
            _client.SendAsync<TicketModel>(HttpMethod.Post, "api/tickets", model);

        internal static Task UpdateTicket(TicketModel model) =>
            _client.SendAsync<TicketModel>(HttpMethod.Put, $"api/tickets/{model.Id}", model);

        internal static Task<List<TicketMessageModel>> GetTicketMessages(int ticketId) =>
            _client.SendAsync<List<TicketMessageModel>>(HttpMethod.Get, $"api/tickets/{ticketId}/messages");

        #endregion
    }
}
