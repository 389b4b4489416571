// Stand-in for an Xbox gamepad on machines that have none: a virtual game controller attached to the SDL
// that MonoGame loaded, so that GamePad.GetState sees a connected pad and Game1 reads it as it reads a pad.
// Whenever SDL pumps its events, the pad takes its buttons from the game window's keyboard (arrow keys: D-pad;
// A, B, X, Y keys: those buttons; Enter: Start) and from Held, which tests set. What GamePad.SetVibration
// sends arrives in Rumble, which prints one line each time a rumble starts. Backspace unplugs the pad and
// plugs it back in; that is done in an SDL event watch, as SDL reads the pad after its Update returns.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;

namespace Calbedex
{
    static class StandInGamePad
    {
        // SDL's game-controller button numbers
        public const int A = 0, B = 1, X = 2, Y = 3, Start = 6, Up = 11, Down = 12, Left = 13, Right = 14;

        // buttons held down from code, whatever the keyboard says
        public static readonly bool[] Held = new bool[15];

        // SDL scancode of the key that holds each button, 0 for none
        static readonly int[] keys = { 4, 5, 27, 28, 0, 0, 40, 0, 0, 0, 0, 82, 81, 80, 79 };

        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int InitSubSystem(uint flags);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtualEx(ref VirtualJoystickDesc desc);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr JoystickOpen(int index);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualButton(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr GetKeyboardState(IntPtr numkeys);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void UpdateCallback(IntPtr userdata);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int RumbleCallback(IntPtr userdata, ushort low, ushort high);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int EventWatch(IntPtr userdata, IntPtr sdlEvent);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void AddEventWatch(IntPtr filter, IntPtr userdata);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int NumJoysticks();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int DeviceFunction(int index);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate void JoystickClose(IntPtr joystick);

        static readonly UpdateCallback update = Update;
        static readonly RumbleCallback rumble = Rumble;
        static readonly EventWatch watch = Watch;
        static IntPtr sdl;
        static SetVirtualButton setVirtualButton;
        static GetKeyboardState getKeyboardState;
        static VirtualJoystickDesc desc;
        static IntPtr joystick;
        static bool rumbling;

        static T Function<T>(IntPtr sdl, string name)
        {
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));
        }

        // Attaches the pad; call it once the Game is constructed (MonoGame has then loaded and started SDL).
        public static void Attach()
        {
            sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            setVirtualButton = Function<SetVirtualButton>(sdl, "SDL_JoystickSetVirtualButton");
            getKeyboardState = Function<GetKeyboardState>(sdl, "SDL_GetKeyboardState");
            Function<InitSubSystem>(sdl, "SDL_InitSubSystem")(0x200 | 0x2000); // joystick, game controller

            desc.version = 1;
            desc.type = 1; // game controller
            desc.naxes = 6;
            desc.nbuttons = 15;
            desc.button_mask = 0x7FFF;
            desc.axis_mask = 0x3F;
            desc.name = Marshal.StringToHGlobalAnsi("Calbedex stand-in gamepad");
            desc.Update = Marshal.GetFunctionPointerForDelegate(update);
            desc.Rumble = Marshal.GetFunctionPointerForDelegate(rumble);
            PlugInOrOut();
            Function<AddEventWatch>(sdl, "SDL_AddEventWatch")(Marshal.GetFunctionPointerForDelegate(watch), IntPtr.Zero);
        }

        // Plugs the pad in, or unplugs it if it is in: GamePad.GetState then reports it not connected.
        public static void PlugInOrOut()
        {
            if (joystick == IntPtr.Zero)
            {
                int index = Function<AttachVirtualEx>(sdl, "SDL_JoystickAttachVirtualEx")(ref desc);
                joystick = Function<JoystickOpen>(sdl, "SDL_JoystickOpen")(index);
                return;
            }
            DeviceFunction isVirtual = Function<DeviceFunction>(sdl, "SDL_JoystickIsVirtual");
            for (int index = Function<NumJoysticks>(sdl, "SDL_NumJoysticks")() - 1; index >= 0; index--)
                if (isVirtual(index) != 0)
                    Function<DeviceFunction>(sdl, "SDL_JoystickDetachVirtual")(index);
            Function<JoystickClose>(sdl, "SDL_JoystickClose")(joystick);
            joystick = IntPtr.Zero;
        }

        // SDL_KEYDOWN of Backspace (scancode 42), not a repeat
        static int Watch(IntPtr userdata, IntPtr sdlEvent)
        {
            if (Marshal.ReadInt32(sdlEvent) == 0x300 && Marshal.ReadByte(sdlEvent, 13) == 0 && Marshal.ReadInt32(sdlEvent, 16) == 42)
                PlugInOrOut();
            return 1;
        }

        static void Update(IntPtr userdata)
        {
            IntPtr keyboard = getKeyboardState(IntPtr.Zero);
            for (int button = 0; button < Held.Length; button++)
            {
                bool down = Held[button] || (keys[button] != 0 && Marshal.ReadByte(keyboard, keys[button]) != 0);
                setVirtualButton(joystick, button, (byte)(down ? 1 : 0));
            }
        }

        static int Rumble(IntPtr userdata, ushort low, ushort high)
        {
            bool on = low != 0 || high != 0;
            if (on && !rumbling)
                Console.WriteLine("Gamepad rumble (stand-in pad): low " + low + ", high " + high);
            rumbling = on;
            return 0;
        }
    }
}
