// Stand-in for Android.Bluetooth.BluetoothAdapter (Mono.Android): the phone has Bluetooth, switched on.
namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        private static readonly BluetoothAdapter Adapter = new BluetoothAdapter();

        public static BluetoothAdapter DefaultAdapter => Adapter;

        public bool IsEnabled => true;
    }
}
