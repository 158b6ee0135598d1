/*
 * Holds the minute settings for periodic service-package pushes and turns a push response action
 * into a delay in minutes: a random delay inside a window for a time shift, a fixed pause for not
 * sending, and zero otherwise.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages;

public class ServicePackagePeriodicNotificationsSettings : IServicePackagePeriodicNotificationsSettings
{
    /// <summary>
    /// Defaults are a 60–90 minute window and a 420 minute pause, and the setters can replace them
    /// later.
    /// </summary>
    public ServicePackagePeriodicNotificationsSettings()
    {
        TimeWindowToNextPushMinutesMin = 60;
        TimeWindowToNextPushMinutesMax = 90;
        TemporaryNotSendPushMinutes = 420;
    }

    private int _timeWindowToNextPushMinutesMin;
    private int _timeWindowToNextPushMinutesMax;
    private int _temporaryNotSendPushMinutes;

    [Log]
    public int TimeWindowToNextPushMinutesMin
    {
        get => _timeWindowToNextPushMinutesMin;
        set => _timeWindowToNextPushMinutesMin = value;
    }

    [Log]
    public int TimeWindowToNextPushMinutesMax
    {
        get => _timeWindowToNextPushMinutesMax;
        set => _timeWindowToNextPushMinutesMax = value;
    }

    [Log]
    public int TemporaryNotSendPushMinutes
    {
        get => _temporaryNotSendPushMinutes;
        set => _temporaryNotSendPushMinutes = value;
    }

    [Log]
    public int CalculatePushDelay(PushNotificationResponseActionEnum notificationResponseAction)
    {
        // Any response action not matched below keeps this zero delay.
        var delay = 0;
        switch (notificationResponseAction)
        {
            case PushNotificationResponseActionEnum.TimeShift:
                // Seeding each new Random from a fresh Guid's hash gives every call its own seed,
                // even when calls come in quick succession.
                var r = Guid.NewGuid();
                // Next excludes its upper bound, so the defaults give 60 to 89 minutes; equal
                // bounds return Min, and it throws if Min exceeds Max.
                delay = new Random(r.GetHashCode()).Next(TimeWindowToNextPushMinutesMin, TimeWindowToNextPushMinutesMax);
                break;
            case PushNotificationResponseActionEnum.NotSend:
                delay = TemporaryNotSendPushMinutes;
                break;
        }
        return delay;
    }
}
