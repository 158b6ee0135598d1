/*
 * Receives timer-job messages from the service broker and asks the injected
 * ITimerJobsExecutorEngine to run the named job. The overload that takes IServerMessagePayload
 * checks the header type, converts only TimerJob messages to ITimerJobMessagePayload and passes
 * them to the typed overload. The typed overload turns the engine's result into the broker reply:
 * true gives Ok, while false or an exception gives Nack, and the exception is logged with the job
 * identifier. Dispose does no work.
 */
using BL.Communications.Business.Implementation.Timer.Aspects;
using LORRITOR.Bumblebee.Common;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Communications.Timer
{
    public class TimerServiceExecutorConsumer :
        IServiceBrokerMessageConsumerBlMessageHandler<ITimerJobMessagePayload>,
        IDisposable
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor; the consumer keeps no other state between messages.
        /// </summary>
        private readonly ITimerJobsExecutorEngine _timerJobsExecutorEngine;
        private readonly Logger _logger = new Logger(typeof(TimerServiceExecutorConsumer), ElraRaLogicalUnit.ServiceBrokerStrategy);
        /// <summary>
        /// Turns a generic broker payload into the typed timer-job payload and is used only after
        /// the header check below.
        /// </summary>
        private readonly ServiceBrokerMessageConverter<ITimerJobMessagePayload> _messagePayloadConverter = new ServiceBrokerMessageConverter<ITimerJobMessagePayload>();
        public static string RegistrationName = "TimerServiceExecutor";


        public TimerServiceExecutorConsumer(ITimerJobsExecutorEngine timerJobsExecutorEngine)
        {
            this._timerJobsExecutorEngine = timerJobsExecutorEngine;
        }
        #endregion

        #region Public Methods
        [TimerServiceExecutorMessageHandlerAspect()]
        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            try
            {
                if (message.Header.MessageType == ServerMessageTypes.TimerJob)
                {
                    return HandleMessage(this._messagePayloadConverter.GetMessage(message));
                }

                // Other message types get a NotSupported reply and never reach the engine.
                return new MessageConsumerResponse() { ResponseType = MessageConsumerResponseTypes.NotSupported };
            }
            catch
            {
                throw;
            }
        }

        [TimerServiceExecutorDirectMessageHandlerAspect()]
        public MessageConsumerResponse HandleMessage(ITimerJobMessagePayload message)
        {
            try
            {
                try
                {
                    // The engine reports success as a bool; false falls through to the Nack below,
                    // just as a caught exception does.
                    if (this._timerJobsExecutorEngine.ExecuteJob(message.JobIdentifier))
                    {
                        return MessageConsumerResponse.CreateOk();
                    }
                }
                catch (Exception ex)
                {
                    this._logger.Error(ex, nameof(HandleMessage), message.JobIdentifier);
                }

                return MessageConsumerResponse.Nack();
            }
            catch
            {
                throw;
            }
        }
        public void Dispose()
        {
            try
            {
                // Currently no disposable fields
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
