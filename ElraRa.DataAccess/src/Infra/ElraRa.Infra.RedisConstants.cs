/*
 * Defines two integer-valued enums: one numbers the kinds of broker configuration item, and the
 * other numbers the setting names those items can carry. Every member has an explicit value, so
 * each name maps to a fixed integer whatever its place in the declaration.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.Infra
{
    /// <summary>
    /// Values run without gaps from 1 to 17. No member is 0, so
    /// default(BrokerConfigurationEntityTypes), or a cast from 0, gives a value that names no
    /// member, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum BrokerConfigurationEntityTypes
    {
        /// <summary>
        /// Because the numbers are explicit, a cast such as (BrokerConfigurationEntityTypes)3 gives
        /// Queue. Renumbering an existing member changes what every such cast and every stored
        /// integer resolves to.
        /// </summary>
        Connection = 1,
        Exchange = 2,
        Queue = 3,
        TimerJob = 4,
        TimerJobParameter = 5,
        PushNotificationConfiguration = 6,
        KafkaConsumer = 7,
        KafkaPublisher = 8,
        UserPolicy = 9,
        RulePolicy = 10,
        RulePolicyDefinitionType = 11,
        RulePolicyRuleType = 12,
        PasswordPolicy = 13,
        Affiliated = 14,
        AffiliatedToken = 15,
        TimeoutConfiguration = 16,
        /// <summary>
        /// This is the last member, so a new kind should take 18 to leave the existing numbers with
        /// their meaning.
        /// </summary>
        PriorityConfiguration = 17

    }
    /// <summary>
    /// Numbers each setting name shared across all item kinds, so one list serves connections,
    /// queues, timed jobs, policies and alert rules alike. Values run without gaps from 1 to 96;
    /// append new names at the end with the next number instead of inserting them.
    /// </summary>
    public enum BrokerConfigurationParameterTypes
    {
        /// <summary>
        /// As in the entity enum, 0 is not a member here, so an unset parameter field reads as an
        /// undefined value rather than as Name.
        /// </summary>
        Name = 1,
        Host = 2,
        UserName = 3,
        Password = 4,
        VirtualHost = 5,
        Port = 6,
        Type = 7,
        NoAck = 8,
        BlWrapperManager = 9,
        Durable = 10,
        AutoDelete = 11,
        Exclusive = 12,
        BindingKeys = 13,
        BlWrapper = 14,
        DlxExchangeName = 15,
        ClassIdentifier = 16,
        IsActive = 17,
        Interval = 18,
        IntervalUnit = 19,
        BulkSize = 20,
        InstanceNumber = 21,
        DependantProcesses = 22,
        ProcessId = 23,
        ServiceType = 24,
        ExecutingWindow = 25,
        SoundFile = 26,
        ApplicationId = 27,
        ServerKey = 28,
        AlertButtonText = 29,
        AlertBadge = 30,
        Path = 31,
        CertificatePassword = 32,
        PushTypes = 33,
        Partition = 34,
        UseSsl = 35,
        SslCaLocation = 36,
        SslKeyLocation = 37,
        SslCertificateLocation = 38,
        Group = 39,
        ReuseClass = 40,
        MasterCaregiver = 41,
        StandardCaregiver = 42,
        MaximumNumberOfRules = 43,
        MaximumNumberOfPeriods = 44,
        Manual = 45,
        Calculated = 46,
        Wandering = 47,
        OutOfHome = 48,
        UnexpectedEntryExit = 49,
        DoorOpen = 50,
        Presence = 51,
        ExcessiveNumOfDetections = 52,
        UnexpectedPresence = 53,
        HighNumOfVisits = 54,
        LongStay = 55,
        ShortStay = 56,
        ShortStayBedroom = 57,
        LowNumOfVisits = 58,
        LowNumOfDetections = 59,
        NoActivityDetected = 60,
        Absent = 61,
        Inactivity = 62,
        SustainedActivity = 63,
        Maximum = 64,
        Minimum = 65,
        Expiration = 66,
        AboutToExpire = 67,
        IsHistoryActive = 68,
        HistoryGenerations = 69,
        LockTime = 70,
        MaximumFailedAttempts = 71,
        LoginUserName = 72,
        LoginPassword = 73,
        Timeout = 74,
        Url = 75,
        ClientId = 76,
        ContentType = 77,
        Method = 78,
        Grant = 79,
        IsEnabled = 80,
        StoreProcName = 81,
        RetryCount = 82,
        InitialSleep = 83,
        PerStepSleep = 84,
        CharGroupsMinimum = 85,
        AtHomeForTooLong = 86,
        FailedLoginDelayWindow = 87,
        FailedLoginDelayMaxAttempts = 88,
        FailedLoginDelayTimeInSeconds = 89,
        FailedLoginDelayEnable = 90,
        NextRunTime = 91,
        ExecutionInterval = 92,
        QueueMaxPriority = 93,
        RuleValue = 94,
        PeriodValue = 95,
        /// <summary>
        /// This is the highest value, 96. Casting a larger integer to this enum does not throw but
        /// gives an undefined member.
        /// </summary>
        RuleType = 96
    }

}
