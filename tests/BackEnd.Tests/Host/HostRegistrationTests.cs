using BackEndHost;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using Xunit;

namespace BackEnd.Tests.Host
{
    /// <summary>
    /// The Host's composition root: every component it registers can be created (its dependencies are registered too).
    /// </summary>
    public class HostRegistrationTests
    {
        [Fact]
        public void EveryRegisteredComponentCanBeCreated()
        {
            Program.CreateHost();
            var container = IocManager.Instance.Container;
            var failures = new List<string>();
            foreach (var handler in container.Kernel.GetAssignableHandlers(typeof(object)))
            {
                var model = handler.ComponentModel;
                if (model.Implementation.IsAbstract || model.Implementation.IsGenericTypeDefinition)
                {
                    continue;
                }
                try
                {
                    container.Resolve(model.Name, model.Services.First());
                }
                catch (Exception e)
                {
                    failures.Add($"{model.Name}: {e.Message}");
                }
            }
            Assert.Empty(failures);
        }
    }
}
