/*
 * Handles maintenance-job messages from the service broker by running the injected maintenance
 * handler's tasks. The untyped overload checks the message type and converts matching payloads to
 * the typed form before passing them to the typed overload. A successful run returns an Ok
 * response, while a thrown exception is logged and returns a Nack.
 */
using System;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace BL.Maintenance.MaintenanceJobs;

public class MaintenanceJobConsumer :
    IServiceBrokerMessageConsumerBlMessageHandler<IMaintenanceJobServerMessagePayload>
{
    public static string RegistrationName = "Maintenance";

    private readonly IMaintenanceHandler _maintenanceHandler;
    private readonly ServiceBrokerMessageConverter<IMaintenanceJobServerMessagePayload> _messagePayloadConverter = new();
    private readonly Logger _logger = new(typeof(MaintenanceJobConsumer), ElraRaLogicalUnit.Maintenance);

    public MaintenanceJobConsumer(IMaintenanceHandler maintenanceHandler)
    {
        _maintenanceHandler = maintenanceHandler;
    }

    public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
    {
        // Messages of any other type are acknowledged without running maintenance.
        if (message.Header.MessageType == ServerMessageTypes.MaintenanceJobQueueMessage)
        {
            return HandleMessage(_messagePayloadConverter.GetMessage(message));
        }

        return new MessageConsumerResponse
        {
            ResponseType = MessageConsumerResponseTypes.Ack
        };
    }

    public MessageConsumerResponse HandleMessage(IMaintenanceJobServerMessagePayload message)
    {
        try
        {
            // The payload's fields are not read here, so every job message triggers the same run.
            _maintenanceHandler.RunMaintenanceTasks();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, nameof(HandleMessage), message.ToString(), message);
            // The exception is not rethrown, so a failed run reaches the caller only as a Nack.
            return MessageConsumerResponse.Nack();
        }

        return MessageConsumerResponse.CreateOk();
    }

    public void Dispose()
    {
    }
}
