/*
 * Keeps one shared PropertyChangedEventArgs for each property name that change notifications
 * report, so raising PropertyChanged can reuse a stored instance instead of allocating a new one
 * on every change. Each field is static and readonly and is built once by the class's type
 * initializer on first access to PropertyChangedEventArgsCache. The string passed in is what
 * subscribers read back as PropertyName, and in every entry it matches the field name exactly,
 * including case. A second small class only carries two version strings as constants and takes no
 * part in notification.
 */
using System.ComponentModel;

// ReSharper disable InconsistentNaming
internal static class PropertyChangedEventArgsCache
{
    /// <summary>
    /// The underscore stays in the string, so any listener comparing PropertyName must look for
    /// "_multiSelect" with the underscore, not "MultiSelect". It is the only entry whose name
    /// starts with an underscore or a lowercase letter, which is why the inconsistent-naming
    /// warning is suppressed around the class.
    /// </summary>
    internal static readonly PropertyChangedEventArgs _multiSelect = new PropertyChangedEventArgs("_multiSelect");
    /// <summary>
    /// Entries run in case-insensitive alphabetical order of their names, with the underscore entry
    /// first. For example, Images sits before ImageSource and Pins before POIDistance, so a new
    /// field goes in by that rule to keep lookups by eye easy.
    /// </summary>
    internal static readonly PropertyChangedEventArgs ActualSpeed = new PropertyChangedEventArgs("ActualSpeed");
    internal static readonly PropertyChangedEventArgs AddressSearch = new PropertyChangedEventArgs("AddressSearch");
    internal static readonly PropertyChangedEventArgs AutoCenterEnabled = new PropertyChangedEventArgs("AutoCenterEnabled");
    internal static readonly PropertyChangedEventArgs DefaultHeight = new PropertyChangedEventArgs("DefaultHeight");
    internal static readonly PropertyChangedEventArgs Description = new PropertyChangedEventArgs("Description");
    /// <summary>
    /// DeviceId, DeviceName and Devices are three separate instances; a change to the collection
    /// raises only Devices, not the two single-device names.
    /// </summary>
    internal static readonly PropertyChangedEventArgs DeviceId = new PropertyChangedEventArgs("DeviceId");
    internal static readonly PropertyChangedEventArgs DeviceName = new PropertyChangedEventArgs("DeviceName");
    internal static readonly PropertyChangedEventArgs Devices = new PropertyChangedEventArgs("Devices");
    internal static readonly PropertyChangedEventArgs Distance = new PropertyChangedEventArgs("Distance");
    internal static readonly PropertyChangedEventArgs Email = new PropertyChangedEventArgs("Email");
    internal static readonly PropertyChangedEventArgs EmailAddress = new PropertyChangedEventArgs("EmailAddress");
    /// <summary>
    /// Count properties such as EmailAddressesCount have their own entry apart from the list they
    /// count. A view bound to the count only refreshes if this instance is raised as well as the
    /// one for the list itself.
    /// </summary>
    internal static readonly PropertyChangedEventArgs EmailAddressesCount = new PropertyChangedEventArgs("EmailAddressesCount");
    internal static readonly PropertyChangedEventArgs EmailNotification = new PropertyChangedEventArgs("EmailNotification");
    internal static readonly PropertyChangedEventArgs EndDate = new PropertyChangedEventArgs("EndDate");
    internal static readonly PropertyChangedEventArgs EndTime = new PropertyChangedEventArgs("EndTime");
    internal static readonly PropertyChangedEventArgs Geofences = new PropertyChangedEventArgs("Geofences");
    internal static readonly PropertyChangedEventArgs GroupedMessages = new PropertyChangedEventArgs("GroupedMessages");
    internal static readonly PropertyChangedEventArgs GroupedTickets = new PropertyChangedEventArgs("GroupedTickets");
    /// <summary>
    /// A single PropertyChangedEventArgs carries one name, so a property whose value depends on
    /// another needs its own instance raised next to the source property's.
    /// </summary>
    internal static readonly PropertyChangedEventArgs HeaderText = new PropertyChangedEventArgs("HeaderText");
    internal static readonly PropertyChangedEventArgs Icon = new PropertyChangedEventArgs("Icon");
    internal static readonly PropertyChangedEventArgs Id = new PropertyChangedEventArgs("Id");
    internal static readonly PropertyChangedEventArgs Images = new PropertyChangedEventArgs("Images");
    internal static readonly PropertyChangedEventArgs ImageSource = new PropertyChangedEventArgs("ImageSource");
    internal static readonly PropertyChangedEventArgs Initialized = new PropertyChangedEventArgs("Initialized");
    /// <summary>
    /// Names are stored exactly as written, digits included, and a listener must spell them the
    /// same way to match.
    /// </summary>
    internal static readonly PropertyChangedEventArgs IsArticle9ModusActivated = new PropertyChangedEventArgs("IsArticle9ModusActivated");
    internal static readonly PropertyChangedEventArgs IsBusy = new PropertyChangedEventArgs("IsBusy");
    internal static readonly PropertyChangedEventArgs IsClosed = new PropertyChangedEventArgs("IsClosed");
    internal static readonly PropertyChangedEventArgs IsDetailsVisible = new PropertyChangedEventArgs("IsDetailsVisible");
    internal static readonly PropertyChangedEventArgs IsEmailEnabled = new PropertyChangedEventArgs("IsEmailEnabled");
    internal static readonly PropertyChangedEventArgs IsErrorVisible = new PropertyChangedEventArgs("IsErrorVisible");
    /// <summary>
    /// The seven day flags in this block are spelled as they stand, such as IsSaterdaySelected and
    /// IsThuesdaySelected. The string has to equal the property name character for character, so
    /// correcting one field's spelling without the matching property would make its notifications
    /// go unmatched.
    /// </summary>
    internal static readonly PropertyChangedEventArgs IsFridaySelected = new PropertyChangedEventArgs("IsFridaySelected");
    internal static readonly PropertyChangedEventArgs IsGeofenceDetailsVisible = new PropertyChangedEventArgs("IsGeofenceDetailsVisible");
    internal static readonly PropertyChangedEventArgs IsHybrideSelected = new PropertyChangedEventArgs("IsHybrideSelected");
    internal static readonly PropertyChangedEventArgs IsLoading = new PropertyChangedEventArgs("IsLoading");
    internal static readonly PropertyChangedEventArgs IsMondaySelected = new PropertyChangedEventArgs("IsMondaySelected");
    internal static readonly PropertyChangedEventArgs IsPassword = new PropertyChangedEventArgs("IsPassword");
    internal static readonly PropertyChangedEventArgs IsPhoneEnabled = new PropertyChangedEventArgs("IsPhoneEnabled");
    internal static readonly PropertyChangedEventArgs IsQuickfenceActivated = new PropertyChangedEventArgs("IsQuickfenceActivated");
    /// <summary>
    /// The map-type flags in this block (IsHybrideSelected, IsSatelliteSelected, IsStreetSelected,
    /// IsTerrainSelected) are kept apart from MapType and SelectedMapType, each with its own
    /// instance.
    /// </summary>
    internal static readonly PropertyChangedEventArgs IsSatelliteSelected = new PropertyChangedEventArgs("IsSatelliteSelected");
    internal static readonly PropertyChangedEventArgs IsSaterdaySelected = new PropertyChangedEventArgs("IsSaterdaySelected");
    internal static readonly PropertyChangedEventArgs IsSelected = new PropertyChangedEventArgs("IsSelected");
    internal static readonly PropertyChangedEventArgs IsStreetSelected = new PropertyChangedEventArgs("IsStreetSelected");
    internal static readonly PropertyChangedEventArgs IsSundaySelected = new PropertyChangedEventArgs("IsSundaySelected");
    internal static readonly PropertyChangedEventArgs IsTerrainSelected = new PropertyChangedEventArgs("IsTerrainSelected");
    internal static readonly PropertyChangedEventArgs IsThuesdaySelected = new PropertyChangedEventArgs("IsThuesdaySelected");
    internal static readonly PropertyChangedEventArgs IsThursdaySelected = new PropertyChangedEventArgs("IsThursdaySelected");
    internal static readonly PropertyChangedEventArgs IsWednesdaySelected = new PropertyChangedEventArgs("IsWednesdaySelected");
    internal static readonly PropertyChangedEventArgs Items = new PropertyChangedEventArgs("Items");
    internal static readonly PropertyChangedEventArgs ItemSelect = new PropertyChangedEventArgs("ItemSelect");
    /// <summary>
    /// Command properties get entries too, so a command object that is swapped at run time can be
    /// announced the same way as a plain value.
    /// </summary>
    internal static readonly PropertyChangedEventArgs ItemSelectedCommand = new PropertyChangedEventArgs("ItemSelectedCommand");
    internal static readonly PropertyChangedEventArgs ItemSource = new PropertyChangedEventArgs("ItemSource");
    internal static readonly PropertyChangedEventArgs Key = new PropertyChangedEventArgs("Key");
    internal static readonly PropertyChangedEventArgs LastAutoShownPOI = new PropertyChangedEventArgs("LastAutoShownPOI");
    internal static readonly PropertyChangedEventArgs Lines = new PropertyChangedEventArgs("Lines");
    internal static readonly PropertyChangedEventArgs MapType = new PropertyChangedEventArgs("MapType");
    internal static readonly PropertyChangedEventArgs Message = new PropertyChangedEventArgs("Message");
    internal static readonly PropertyChangedEventArgs Messages = new PropertyChangedEventArgs("Messages");
    internal static readonly PropertyChangedEventArgs OwnLocationVisible = new PropertyChangedEventArgs("OwnLocationVisible");
    internal static readonly PropertyChangedEventArgs PageIndex = new PropertyChangedEventArgs("PageIndex");
    internal static readonly PropertyChangedEventArgs Password = new PropertyChangedEventArgs("Password");
    internal static readonly PropertyChangedEventArgs PersonalNumber = new PropertyChangedEventArgs("PersonalNumber");
    internal static readonly PropertyChangedEventArgs PhoneNumber = new PropertyChangedEventArgs("PhoneNumber");
    internal static readonly PropertyChangedEventArgs PhoneNumbers = new PropertyChangedEventArgs("PhoneNumbers");
    internal static readonly PropertyChangedEventArgs PhoneNumbersCount = new PropertyChangedEventArgs("PhoneNumbersCount");
    /// <summary>
    /// Pin1 to Pin6 are six separate fields, one per name, with no indexed form. A seventh pin
    /// would need its own field and string added here.
    /// </summary>
    internal static readonly PropertyChangedEventArgs Pin1 = new PropertyChangedEventArgs("Pin1");
    internal static readonly PropertyChangedEventArgs Pin2 = new PropertyChangedEventArgs("Pin2");
    internal static readonly PropertyChangedEventArgs Pin3 = new PropertyChangedEventArgs("Pin3");
    internal static readonly PropertyChangedEventArgs Pin4 = new PropertyChangedEventArgs("Pin4");
    internal static readonly PropertyChangedEventArgs Pin5 = new PropertyChangedEventArgs("Pin5");
    internal static readonly PropertyChangedEventArgs Pin6 = new PropertyChangedEventArgs("Pin6");
    internal static readonly PropertyChangedEventArgs PinDragEndCommand = new PropertyChangedEventArgs("PinDragEndCommand");
    internal static readonly PropertyChangedEventArgs Pins = new PropertyChangedEventArgs("Pins");
    internal static readonly PropertyChangedEventArgs POIDistance = new PropertyChangedEventArgs("POIDistance");
    internal static readonly PropertyChangedEventArgs Progress = new PropertyChangedEventArgs("Progress");
    internal static readonly PropertyChangedEventArgs QuickFences = new PropertyChangedEventArgs("QuickFences");
    /// <summary>
    /// The casing of RSSI is part of the name; "Rssi" would not match.
    /// </summary>
    internal static readonly PropertyChangedEventArgs RSSI = new PropertyChangedEventArgs("RSSI");
    internal static readonly PropertyChangedEventArgs SearchCommand = new PropertyChangedEventArgs("SearchCommand");
    /// <summary>
    /// SelectedDays and the per-day flags are distinct names, so updating the flags raises nothing
    /// for SelectedDays unless its instance is raised too.
    /// </summary>
    internal static readonly PropertyChangedEventArgs SelectedDays = new PropertyChangedEventArgs("SelectedDays");
    internal static readonly PropertyChangedEventArgs SelectedGeofence = new PropertyChangedEventArgs("SelectedGeofence");
    internal static readonly PropertyChangedEventArgs SelectedIcon = new PropertyChangedEventArgs("SelectedIcon");
    internal static readonly PropertyChangedEventArgs SelectedMapType = new PropertyChangedEventArgs("SelectedMapType");
    internal static readonly PropertyChangedEventArgs SelectedPOI = new PropertyChangedEventArgs("SelectedPOI");
    internal static readonly PropertyChangedEventArgs SelectedType = new PropertyChangedEventArgs("SelectedType");
    internal static readonly PropertyChangedEventArgs SendMailCommand = new PropertyChangedEventArgs("SendMailCommand");
    internal static readonly PropertyChangedEventArgs ShakeAction = new PropertyChangedEventArgs("ShakeAction");
    internal static readonly PropertyChangedEventArgs ShowCustomDeviceNames = new PropertyChangedEventArgs("ShowCustomDeviceNames");
    internal static readonly PropertyChangedEventArgs ShowDeviceSelection = new PropertyChangedEventArgs("ShowDeviceSelection");
    internal static readonly PropertyChangedEventArgs ShowOwnLocation = new PropertyChangedEventArgs("ShowOwnLocation");
    internal static readonly PropertyChangedEventArgs ShowPanelCommand = new PropertyChangedEventArgs("ShowPanelCommand");
    internal static readonly PropertyChangedEventArgs StartDate = new PropertyChangedEventArgs("StartDate");
    internal static readonly PropertyChangedEventArgs StartTime = new PropertyChangedEventArgs("StartTime");
    /// <summary>
    /// StateDescription/StateId and SubjectDescription/SubjectId come in pairs, and each member of
    /// a pair is raised on its own.
    /// </summary>
    internal static readonly PropertyChangedEventArgs StateDescription = new PropertyChangedEventArgs("StateDescription");
    internal static readonly PropertyChangedEventArgs StateId = new PropertyChangedEventArgs("StateId");
    internal static readonly PropertyChangedEventArgs SubjectDescription = new PropertyChangedEventArgs("SubjectDescription");
    internal static readonly PropertyChangedEventArgs SubjectId = new PropertyChangedEventArgs("SubjectId");
    internal static readonly PropertyChangedEventArgs SubscribeButtonText = new PropertyChangedEventArgs("SubscribeButtonText");
    internal static readonly PropertyChangedEventArgs SubscribeButtonVisible = new PropertyChangedEventArgs("SubscribeButtonVisible");
    /// <summary>
    /// Short generic names like Text, Title and Value are shared by every class that uses this
    /// cache. One instance serves them all because PropertyName holds only the name, not the
    /// sender.
    /// </summary>
    internal static readonly PropertyChangedEventArgs Text = new PropertyChangedEventArgs("Text");
    internal static readonly PropertyChangedEventArgs TicketModel = new PropertyChangedEventArgs("TicketModel");
    internal static readonly PropertyChangedEventArgs TimeLeft = new PropertyChangedEventArgs("TimeLeft");
    internal static readonly PropertyChangedEventArgs Title = new PropertyChangedEventArgs("Title");
    internal static readonly PropertyChangedEventArgs TogglePassword = new PropertyChangedEventArgs("TogglePassword");
    /// <summary>
    /// PropertyChangedEventArgs exposes PropertyName as read-only, so sharing these instances
    /// across senders and threads cannot change what a listener receives.
    /// </summary>
    internal static readonly PropertyChangedEventArgs TouchIdEnabled = new PropertyChangedEventArgs("TouchIdEnabled");
    /// <summary>
    /// Value is the last entry in the ordering. A new name that sorts after it belongs below this
    /// line, still inside the class.
    /// </summary>
    internal static readonly PropertyChangedEventArgs Value = new PropertyChangedEventArgs("Value");


}
// ReSharper restore InconsistentNaming

internal class ProcessedByFody
{
    /// <summary>
    /// Both constants are dotted four-part version strings with no behaviour around them. Nothing
    /// in this file reads them, and as const fields their literal text is copied into any code that
    /// uses them.
    /// </summary>
    internal const string FodyVersion = "2.4.2.0";
    /// <summary>
    /// The constant's name matches the PropertyChanged event's name, but it is only a string
    /// constant and is separate from the cached arguments above.
    /// </summary>
    internal const string PropertyChanged = "2.2.6.0";
}
