/*
 * Creates a native window handle only to receive device-change messages. It raises DevicesChanged
 * on device arrival, removal-complete and device-node-changed notifications, and the event does
 * not say which device changed. Dispose destroys the handle only on its first call.
 */
using System;
using System.Windows.Forms;

namespace WorkIndicator;

class UsbService : NativeWindow, IDisposable
{
    private const int WmDeviceChange = 0x0219;
    private const int DbtDeviceArrival = 0x8000;
    private const int DbtDeviceRemoveComplete = 0x8004;
    private const int DbtDevNodesChanged = 0x0007;
    private bool _isDisposed = false;

    public event Action? DevicesChanged;

    internal UsbService()
    {
        CreateHandle(new CreateParams());
    }

    protected override void WndProc(ref Message msg)
    {
        // Default processing runs first; the event is an added notification on top of it.
        base.WndProc(ref msg);

        if (msg.Msg == WmDeviceChange)
        {
            switch (msg.WParam.ToInt32())
            {
                case DbtDevNodesChanged:
                case DbtDeviceArrival:
                case DbtDeviceRemoveComplete:
                    DevicesChanged?.Invoke();
                    break;
            }
        }
    }

    public void Dispose()
    {
        // Guards against destroying the handle twice.
        if (_isDisposed)
            return;

        DestroyHandle();
        _isDisposed = true;
        GC.SuppressFinalize(this);
    }
}
