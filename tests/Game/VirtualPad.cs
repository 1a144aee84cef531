/*
 * Creates an SDL virtual joystick with six axes and fifteen buttons, registers a game controller
 * mapping for its GUID so it is read as a gamepad, and opens it so its inputs can be set. Hold,
 * Stick and Right_Stick write the joystick's button and axis values. Dispose closes the handle
 * before detaching the device.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Xna.Framework.Input;

namespace Tests.Game;

/// <summary>
/// A gamepad made with SDL's virtual joystick, which MonoGame reads as a real pad once it has a
/// controller mapping. Attach after the game's first frame (SDL is set up then).
/// </summary>
class VirtualPad : IDisposable
{
    const string SDL = "libSDL2-2.0.so.0";

    /// <summary>
    /// Two 64-bit halves laid out in sequence give the 16 bytes of an SDL joystick GUID, which is
    /// passed and returned by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct JoystickGuid { public ulong Low, High; }

    [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
    [DllImport(SDL)] static extern int SDL_JoystickDetachVirtual(int index);
    [DllImport(SDL)] static extern JoystickGuid SDL_JoystickGetDeviceGUID(int index);
    [DllImport(SDL)] static extern void SDL_JoystickGetGUIDString(JoystickGuid guid, byte[] text, int size);
    [DllImport(SDL)] static extern int SDL_GameControllerAddMapping(string mapping);
    [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int index);
    [DllImport(SDL)] static extern void SDL_JoystickClose(IntPtr joystick);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

    /// <summary>
    /// Each button's position here is its SDL button number, matching b0 to b14 in the mapping
    /// built in the constructor.
    /// </summary>
    static readonly Buttons[] Button_Order = {
        Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
        Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
        Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

    int Index;
    IntPtr Joystick;

    public VirtualPad()
    {
        Index = SDL_JoystickAttachVirtual(2, 6, 15, 0);
        // The 33 bytes hold the 32 character GUID string and its terminating zero; only the 32
        // characters go into the mapping.
        byte[] guid = new byte[33];
        SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(Index), guid, guid.Length);
        // The mapping ties buttons b0 to b14 to the names in Button_Order and axes a0 to a5 to the
        // sticks and triggers, so the joystick is seen as a standard pad.
        SDL_GameControllerAddMapping(Encoding.ASCII.GetString(guid, 0, 32) + ",Virtual,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14,leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:a4,righttrigger:a5,");
        Joystick = SDL_JoystickOpen(Index);
    }

    public void Hold(Buttons button, bool down)
    {
        SDL_JoystickSetVirtualButton(Joystick, Array.IndexOf(Button_Order, button), (byte)(down ? 1 : 0));
    }

    /// <summary>
    /// Left stick, -1 to 1 on each axis (up is negative Y for SDL).
    /// </summary>
    public void Stick(float x, float y)
    {
        // Scaling by 32767 maps -1 to 1 onto SDL's signed 16-bit axis range; for example, 0.5
        // gives 16383.
        SDL_JoystickSetVirtualAxis(Joystick, 0, (short)(x * 32767));
        SDL_JoystickSetVirtualAxis(Joystick, 1, (short)(y * 32767));
    }

    public void Right_Stick(float x, float y)
    {
        // Axes 2 and 3 are rightx and righty in the mapping.
        SDL_JoystickSetVirtualAxis(Joystick, 2, (short)(x * 32767));
        SDL_JoystickSetVirtualAxis(Joystick, 3, (short)(y * 32767));
    }

    public void Dispose()
    {
        // The handle is closed before the device it was opened on is detached.
        SDL_JoystickClose(Joystick);
        SDL_JoystickDetachVirtual(Index);
    }
}
