/*
 * Gives parameter classes a protected typed lookup that passes the dictionary and key to a shared
 * static loader and returns its converted value.
 */
using System.Collections.Generic;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerJobParamterLoader
    {
        protected TParameterType LoadSingleParameter<TParameterType>(Dictionary<string, string> parameters, string parameterName)
        {
            return TimerJobParametersLoadingExtentions.LoadSingleParameter<TParameterType>(parameters, parameterName);
        }
    }
}
