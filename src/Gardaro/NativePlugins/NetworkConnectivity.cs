namespace Gardaro.NativePlugins
{
    /// <summary>
    /// Whether the device can reach the network.
    /// </summary>
    public class NetworkConnectivity
    {
        public bool IsConnected { get; private set; }
    }
}
