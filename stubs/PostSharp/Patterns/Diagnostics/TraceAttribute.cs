// Stands in for PostSharp (PostSharp.Patterns.Diagnostics): the [Trace] aspect; nothing is woven.
using PostSharp.Aspects;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class TraceAttribute : OnMethodBoundaryAspect
    {
    }
}
