// Stand-in for the haptics plug-in: the phone's vibration motor is a device, so each pulse is printed.
using System;

public class iOSHapticController
{
    public static iOSHapticController instance = new iOSHapticController();
    public void TriggerImpactMedium() => Console.WriteLine("[haptic] impact medium");
    public void TriggerNotificationWarning() => Console.WriteLine("[haptic] notification warning");
}
