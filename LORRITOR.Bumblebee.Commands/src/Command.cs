/*
 * Defines a base for panel commands that can be checked against their data-annotation attributes
 * and turned into bytes and back with BinaryFormatter. Subclasses supply the panel text and
 * PanelId. Serialize writes the whole object graph. Deserialize reads it back through
 * CommandBinder, which rejects any type outside a fixed list before the formatter creates it.
 * CommandMessage uses the same binder.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace LORRITOR.Bumblebee.Commands
{
    [Serializable]
    public abstract class Command : Parseable, IPanelCommand
    {
        public virtual Guid MessageId { get; set; }
        public virtual int? ExecuterUserId { get; set; }
        public virtual int ClientType { get; set; }
        public virtual string CommandId { get; protected internal set; }
        public virtual string CommandCode { get; set; }
        public abstract string ToPanelMessage();
        [DataMember()]
        public abstract int PanelId { get; }
        /// <summary>
        /// Checks the annotations on every property, not only Required ones, because
        /// validateAllProperties is true; when several fail, only the first error message is
        /// thrown, with the command attached as the failing value.
        /// </summary>
        public void Validate()
        {
            var context = new ValidationContext(this, serviceProvider: null, items: null);
            var results = new List<ValidationResult>();
            var isValid = Validator.TryValidateObject(this, context, results, validateAllProperties: true);
            if (!isValid)
            {
                throw new ValidationException(results[0].ErrorMessage, null, context.ObjectInstance);
            }
        }

        public byte[] Serialize()
        {
            var formatter = new BinaryFormatter();
            byte[] result;
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                // ToArray returns every byte written to the stream, so the result holds the
                // complete serialized graph.
                result = stream.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Throws SerializationException from the binder for any type it refuses, and
        /// InvalidCastException if the root object is not a Command.
        /// </summary>
        public static Command Deserialize(byte[] command)
        {
            var formatter = new BinaryFormatter { Binder = new CommandBinder() };
            using (var stream = new MemoryStream(command))
            {
                return (Command)formatter.Deserialize(stream);
            }
        }

        internal sealed class CommandBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false an unknown type comes back as null, which is then
                // reported with the same exception as a refused type.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type is not allowed: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, closed generics by each type argument and
            /// then by their open definition; List&lt;Guid&gt; passes because Guid and List&lt;&gt;
            /// are both listed, while Dictionary&lt;string,int&gt; fails on Dictionary&lt;,&gt;.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    foreach (var argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                        {
                            return false;
                        }
                    }
                    type = type.GetGenericTypeDefinition();
                }
                // Anything in Command's own assembly passes, as do Command subclasses from other
                // assemblies, Encoding subclasses (for CommandMessage.Encoding),
                // TransportInformation and the listed simple types.
                return type.Assembly == typeof(Command).Assembly
                    || typeof(Command).IsAssignableFrom(type)
                    || type == typeof(TransportInformation) || typeof(System.Text.Encoding).IsAssignableFrom(type)
                    || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid)
                    || type == typeof(DateTime) || type == typeof(TimeSpan)
                    || type == typeof(Nullable<>) || type == typeof(List<>);
            }
        }
    }
}
