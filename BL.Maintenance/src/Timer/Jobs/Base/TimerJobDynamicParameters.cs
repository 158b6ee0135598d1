/*
 * Converts string job parameters, looked up by case-insensitive key, into typed values.
 * TimerJobDynamicParameters keeps IsEnabled, which starts true and is replaced by the "IsEnabled"
 * entry when Init is called with a parameter dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public static class TimerJobParametersLoadingExtentions
    {
        public static TParameterType LoadSingleParameter<TParameterType>(this Dictionary<string, string> parameters, string parameterName)
        {
            // Single throws when no key matches, and also when two keys differ only by case, such
            // as "IsEnabled" and "isenabled".
            string value = parameters.Single(o => o.Key.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase)).Value;
            return (TParameterType)ConvertToType<TParameterType>(value);
        }

        private static object ConvertToType<TParameterType>(string value)
        {
            if (value == null)
            {
                return default(TParameterType);
            }

            Type type = typeof(TParameterType);

            if (type == typeof(Guid))
            {
                return Guid.Parse(value);
            }
            else if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }
            else if (type == typeof(bool))
            {
                // "0" and "1" are accepted besides case-insensitive "false"/"true"; any other text
                // falls through to Convert.ChangeType below.
                if (value == "0" || value.ToLower() == "false")
                {
                    return false;
                }
                else if (value == "1" || value.ToLower() == "true")
                {
                    return true;
                }
            }
            else
            {
                return Convert.ChangeType(value, type);
            }

            return Convert.ChangeType(value, type);
        }
    }

    public class TimerJobDynamicParameters : TimerJobParamterLoader, ITimerJobDynamicParameters, ITimerJobParametersInit
    {
        public bool IsEnabled { get; private set; }

        public TimerJobDynamicParameters()
        {
            // Jobs stay enabled until Init supplies a value.
            IsEnabled = true;
        }

        public void Init(Dictionary<string, string> parameters)
        {
            IsEnabled = LoadSingleParameter<bool>(parameters, nameof(IsEnabled));
        }
    }
}
