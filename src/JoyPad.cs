/*
 * Opens the first attached DirectInput joystick for a window and reports which of its buttons are
 * held. The constructor creates the DirectX and DirectInput objects, then CreateGamePad enumerates
 * the attached joysticks and creates, formats and acquires a device. Each stage is recorded in the
 * Found and Acquired flags. GetPressed turns the acquired device's state into zero-based button
 * indices. Teardown through Dispose or the finalizer happens once, guarded by a flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DxVBLibA;
using System.Runtime.InteropServices;

namespace KeyConfig
{
    /// <summary>
    /// Wraps the first attached DirectInput joystick. The DirectX and DirectInput objects and the
    /// device are released on dispose, each only when it was created.
    /// </summary>
    class JoyPad
    {
        /// <summary>
        /// Ensures the COM objects are released at most once, whether Dispose or the finalizer runs
        /// first.
        /// </summary>
        private bool disposed = false;

        private DirectX8Class dx8; 
        private DirectInput8 di8; 
        private DirectInputDevice8 diDevice;

        public JoyPad(int hwnd)
        {
            Program.WriteLog("# JoyPad.ctor");
            Program.WriteLog(string.Format("\thwnd: {0:D}", hwnd));

            // The flags start false and are raised as each step succeeds. Errors during device
            // setup are caught, so the object can exist with DeviceFound true and DeviceAcquired
            // false.
            DirectXFound = false;
            DirectInputFound = false;
            DeviceFound = false;
            DeviceAcquired = false;
            
            Program.WriteLog("\tDirectX");
            dx8 = new DirectX8Class();
            DirectXFound = true;

            Program.WriteLog("\tDirectInput");
            di8 = dx8.DirectInputCreate();
            DirectInputFound = true;

            Program.WriteLog("\tCreateGamePad");
            CreateGamePad(hwnd);
            Program.WriteLog("###");
        }

        private void CreateGamePad(int hwnd)
        {
            Program.WriteLog("# CreateGamePad");
            DirectInputEnumDevices8 diEnums
                = di8.GetDIDevices(
                    CONST_DI8DEVICETYPE.DI8DEVTYPE_JOYSTICK
                    , CONST_DIENUMDEVICESFLAGS.DIEDFL_ATTACHEDONLY
                );

            try
            {
                // With no attached joystick, nothing is created, DeviceFound and DeviceAcquired
                // stay false, and GetPressed returns an empty list.
                if (diEnums.GetCount() >= 1)
                {
                    DeviceFound = true;

                    Program.WriteLog("\tDIEnum");
                    // This enumeration counts from 1, so item 1 is its first joystick.
                    DirectInputDeviceInstance8 di
                        = diEnums.GetItem(1);

                    try /* finally */
                    {
                        // COMのデストラクタ周りが分からないので、とりあえずエラー拾ってみる
                        try
                        {
                            Program.WriteLog("\tCreateDevice");
                            diDevice
                                = di8.CreateDevice(
                                    di.GetGuidInstance()
                            );

                            Program.WriteLog("\tSetCommonDataFormat");
                            diDevice.SetCommonDataFormat(CONST_DICOMMONDATAFORMATS.DIFORMAT_JOYSTICK);

                            Program.WriteLog("\tSetCooperativeLevel");
                            // Non-exclusive background access lets the device be read while the
                            // window is not in the foreground, without blocking other
                            // applications.
                            diDevice.SetCooperativeLevel(
                                          hwnd, CONST_DISCLFLAGS.DISCL_NONEXCLUSIVE
                                        | CONST_DISCLFLAGS.DISCL_BACKGROUND
                                        | CONST_DISCLFLAGS.DISCL_NOWINKEY
                            );

                            Program.WriteLog("\tAcquire");
                            diDevice.Acquire();
                            DeviceAcquired = true;
                        }
                        catch (Exception ex)
                        {
                            // Setup errors are shown and swallowed, leaving DeviceAcquired false.
                            // A device created before the failure stays in diDevice and is
                            // released by Dispose.
                            MessageBox.Show(ex.ToString());
                        }
                    }
                    finally
                    {
                        // The instance is needed only during setup, so it is released here;
                        // diDevice is kept for later state reads.
                        Marshal.ReleaseComObject(di);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                Marshal.ReleaseComObject(diEnums);
            }
        }


        ~JoyPad()
        {
            // The finalizer passes true so that SuppressFinalize is skipped; the public Dispose
            // passes false so that it runs.
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(false);
        }

        private void Dispose(bool finalizing)
        {
            Program.WriteLog("# Dispose");
            if (!disposed)
            {
                disposed = true;

                if (diDevice != null)
                {
                    Program.WriteLog("\tUnacquire");
                    // Runs whenever a device was created, even one that never reached Acquire.
                    diDevice.Unacquire();
                    Marshal.ReleaseComObject(diDevice);
                }
                if (di8 != null) Marshal.ReleaseComObject(di8);
                if (dx8 != null) Marshal.ReleaseComObject(dx8);

                if (!finalizing)
                {
                    GC.SuppressFinalize(this);
                }
            }
            Program.WriteLog("###");
        }



        internal List<int> GetPressed()
        {
            // DeviceFound can be true while diDevice is null or not acquired, so only an acquired
            // device is read.
            if (DeviceAcquired)
            {
                List<int> list = new List<int>();
                DIJOYSTATE st = default(DIJOYSTATE);
                // The call fills st, including its Buttons array. A button counts as pressed when
                // its entry is nonzero, so if Buttons[0] and Buttons[3] are set, the result is [0,
                // 3].
                diDevice.GetDeviceStateJoystick(ref st);

                if (st.Buttons != null)
                {
                    for (int i = 0; i < st.Buttons.Length; i++)
                    {
                        unchecked
                        {
                            if (st.Buttons[i] != 0)
                            {
                                list.Add(i);
                            }
                        }
                    }
                }
                return list;
            }

            // Callers always get a list, never null.
            return new List<int>();
        }


        /// <summary>
        /// Set in constructor order: DirectX, DirectInput, device found, device acquired.
        /// </summary>
        internal bool DirectXFound { get; set; }
        internal bool DirectInputFound { get; set; }
        internal bool DeviceFound { get; set; }
        internal bool DeviceAcquired { get; set; }
    }
}
