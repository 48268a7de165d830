/*
 * Holds the integer ids that app code uses to refer to its resources: the drawables, one view id,
 * one layout and the styleable attribute arrays. Each nested class is partial, so its members
 * merge with the other part of the same class at compile time, and a name declared in both parts
 * would not compile. All fields are static and not readonly, so any code that assigns one changes
 * the value every later reader sees.
 */
namespace PelmeRex.Droid
{
    /// <summary>
    /// The resource ids of the app: the part of Resource that the Android build generates beside
    /// Resource.designer.cs. Drawable names are looked up by reflection (DeviceImpl.GetImage), so they
    /// stay public static int fields named like the files in Resources/drawable.
    /// </summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            /// <summary>
            /// The drawable ids are distinct and rise by one in the alphabetical order of the field
            /// names, from background to tracker_on; a new entry needs an id no other field uses,
            /// or two names would share one resource.
            /// </summary>
            public static int background = 0x7f020000;
            public static int battery_green = 0x7f020001;
            public static int battery_orange = 0x7f020002;
            public static int battery_red = 0x7f020003;
            public static int btn_next = 0x7f020004;
            public static int close_overlay = 0x7f020005;
            public static int ic_email = 0x7f020006;
            public static int ic_gsm_tower = 0x7f020007;
            public static int ic_lora = 0x7f020008;
            public static int ic_sms = 0x7f020009;
            public static int icon_add = 0x7f02000a;
            public static int icon_close = 0x7f02000b;
            public static int icon_info = 0x7f02000c;
            public static int icon_next = 0x7f02000d;
            public static int list_check = 0x7f02000e;
            public static int list_false = 0x7f02000f;
            public static int map_center = 0x7f020010;
            public static int map_fence_anchor = 0x7f020011;
            public static int map_speed = 0x7f020012;
            public static int map_tracker = 0x7f020013;
            public static int map_tracker_direction = 0x7f020014;
            /// <summary>
            /// The name is read as it stands, so code that looks it up must use this exact
            /// spelling.
            /// </summary>
            public static int onboaring_gps = 0x7f020015;
            public static int pin_back = 0x7f020016;
            public static int pin_filled = 0x7f020017;
            public static int pin_open = 0x7f020018;
            public static int pin_touchid = 0x7f020019;
            public static int poi_camera = 0x7f02001a;
            public static int poi_person = 0x7f02001b;
            public static int poi_pin = 0x7f02001c;
            public static int poi_triangle_black = 0x7f02001d;
            public static int poi_triangle_green = 0x7f02001e;
            public static int poi_triangle_red = 0x7f02001f;
            public static int poi_triangle_yellow = 0x7f020020;
            public static int tabbar_poi = 0x7f020021;
            public static int tabbar_settings = 0x7f020022;
            public static int tabbar_trackers = 0x7f020023;
            public static int tracker_maintenance = 0x7f020024;
            public static int tracker_off = 0x7f020025;
            public static int tracker_on = 0x7f020026;
        }

        public partial class Id
        {
            /// <summary>
            /// Id and Layout hold one entry each, each with a value that no drawable uses.
            /// </summary>
            public static int message = 0x7f0b0000;
        }

        public partial class Layout
        {
            public static int ProgressDialog = 0x7f040000;
        }

        public partial class Styleable
        {
            /// <summary>
            /// The styleable arrays are declared without an initializer, so each one is null until
            /// code assigns it, and indexing one before then throws a NullReferenceException.
            /// </summary>
            public static int[] ActionBar;
            public static int[] ActionBarLayout;
            public static int[] ActionMenuItemView;
            public static int[] ActionMode;
            public static int[] ActivityChooserView;
            public static int[] AlertDialog;
            public static int[] AppBarLayout;
            public static int[] AppBarLayoutStates;
            public static int[] AppBarLayout_Layout;
            public static int[] AppCompatImageView;
            public static int[] AppCompatSeekBar;
            public static int[] AppCompatTextHelper;
            public static int[] AppCompatTextView;
            public static int[] AppCompatTheme;
            public static int[] BottomNavigationView;
            public static int[] BottomSheetBehavior_Layout;
            public static int[] ButtonBarLayout;
            public static int[] CardView;
            public static int[] CollapsingToolbarLayout;
            public static int[] CollapsingToolbarLayout_Layout;
            public static int[] ColorStateListItem;
            public static int[] CompoundButton;
            public static int[] CoordinatorLayout;
            public static int[] CoordinatorLayout_Layout;
            public static int[] DesignTheme;
            public static int[] DrawerArrowToggle;
            public static int[] FloatingActionButton;
            public static int[] FloatingActionButton_Behavior_Layout;
            public static int[] FontFamily;
            public static int[] FontFamilyFont;
            public static int[] ForegroundLinearLayout;
            public static int[] LinearLayoutCompat;
            public static int[] LinearLayoutCompat_Layout;
            public static int[] ListPopupWindow;
            public static int[] LoadingImageView;
            public static int[] MapAttrs;
            public static int[] MediaRouteButton;
            public static int[] MenuGroup;
            public static int[] MenuItem;
            public static int[] MenuView;
            public static int[] NavigationView;
            public static int[] PopupWindow;
            public static int[] PopupWindowBackgroundState;
            public static int[] RecycleListView;
            public static int[] RecyclerView;
            public static int[] ScrimInsetsFrameLayout;
            public static int[] ScrollingViewBehavior_Layout;
            public static int[] SearchView;
            public static int[] SegmentedControlOption;
            public static int[] SignInButton;
            public static int[] SnackbarLayout;
            public static int[] Spinner;
            public static int[] SwitchCompat;
            public static int[] TabItem;
            public static int[] TabLayout;
            public static int[] TextAppearance;
            public static int[] TextInputLayout;
            public static int[] Toolbar;
            /// <summary>
            /// View, MenuItem, Spinner and Toolbar are fields of Styleable, so inside this class
            /// those simple names mean these arrays, not the Android view types.
            /// </summary>
            public static int[] View;
            public static int[] ViewBackgroundHelper;
            public static int[] ViewStubCompat;
        }
    }
}
