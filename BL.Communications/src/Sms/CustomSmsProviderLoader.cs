/*
 * Finds every class in the DLLs under a folder tree that can be assigned to ICustomSmsSender and
 * registers each one in the IoC container under its simple class name. HandleIocRegisterations
 * walks the folder, collects the types returned by TryGetCustomProviderTypesFromDll, registers
 * them and logs one line per class. GetCustomProvider then resolves a sender by that same name.
 * The default sender is resolved once under a constant name and cached in a static field. A DLL
 * that cannot be read, or a name that cannot be resolved, is logged and becomes an empty result or
 * null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Sms;

namespace BL.Communications.Sms
{
    public class CustomSmsProviderLoader : ICustomSmsProviderLoader
    {
        #region Fields

        private static readonly Logger _logger = new Logger(typeof(CustomSmsProviderLoader), ElraRaLogicalUnit.Communications);

        /// <summary>
        /// Null until the first successful GetDefault; because it is static, one resolved sender
        /// serves every loader instance.
        /// </summary>
        private static ICustomSmsSender _customSmsSenderDefault;

        #endregion

        #region Public Methods

        public ICustomSmsSender GetDefault()
        {
            try
            {
                // If Resolve throws, nothing is stored, so the next call tries again.
                return _customSmsSenderDefault ?? (_customSmsSenderDefault =
                    IocManager.Instance.Resolve<ICustomSmsSender>(CustomSmsSenderConstants.RegistrationIdentifierDefault));
            }
            catch
            {
                throw;
            }
        }

        public ICustomSmsSender GetCustomProvider(string smsProviderIdentifier)
        {
            try
            {
                try
                {
                    // The identifier must equal a registration name; for classes registered by
                    // HandleIocRegisterations that is Type.Name, e.g. "ZoneSender" for a class
                    // Plugins.ZoneSender, not the full name.
                    return IocManager.Instance.Resolve<ICustomSmsSender>(smsProviderIdentifier);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, nameof(GetCustomProvider));
                }

                // Null means the lookup failed and was logged; callers must check for it before
                // use.
                return null;
            }
            catch
            {
                throw;
            }
        }

        public void HandleIocRegisterations(string dllsPath)
        {
            try
            {
                // A missing folder is only logged: nothing is registered and no exception reaches
                // the caller.
                if (!Directory.Exists(dllsPath))
                {
                    _logger.ErrorWithoutException(nameof(HandleIocRegisterations), $"Path not exist: {dllsPath}", dllsPath);
                    return;
                }

                // AllDirectories makes the search recursive, so DLLs in subfolders are scanned
                // too.
                var dllFiles = Directory.GetFiles(dllsPath, "*.dll", SearchOption.AllDirectories).ToList();

                // Get all type that implements ICustomSmsSender interface
                var allCustomProviders = new List<KeyValuePair<Type, string>>();
                foreach (var dllFile in dllFiles)
                {
                    var dllName = Path.GetFileNameWithoutExtension(dllFile);
                    var customProviders = TryGetCustomProviderTypesFromDll(dllFile);
                    // Each type is paired with the name of its DLL file, which is used only in the
                    // summary log.
                    allCustomProviders.AddRange(customProviders.Select(o => new KeyValuePair<Type, string>(o, dllName)));
                }

                if (!allCustomProviders.Any())
                {
                    _logger.ErrorWithoutException(nameof(HandleIocRegisterations), $"No classes to register found in path: {dllsPath}", dllsPath);
                    return;
                }

                // Regiter to IOC
                foreach (var typeWithDllName in allCustomProviders)
                {
                    // The simple class name is the registration key, so classes with the same name
                    // in different namespaces or DLLs get the same key.
                    IocManager.Instance.RegisterType(
                        typeof(ICustomSmsSender), typeWithDllName.Key, typeWithDllName.Key.Name);
                }

                var msg = string.Join(Environment.NewLine,
                                      allCustomProviders.Select(o => $"dll name: {o.Value}; Class name: {o.Key.FullName}"));
                _logger.Info(nameof(HandleIocRegisterations), msg, null, null, dllsPath);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Private Methods

        private IEnumerable<Type> TryGetCustomProviderTypesFromDll(string dllFile)
        {
            try
            {
                try
                {
                    // LoadFrom loads the file into the running process; a file that is not a .NET
                    // assembly throws here and is handled below.
                    var assembly = Assembly.LoadFrom(dllFile);
                    // The Where filter is lazy, but GetTypes runs immediately, so a failure to
                    // load the assembly's types is caught by this block.
                    var allTypesWithImpl = assembly.GetTypes().Where(type => typeof(ICustomSmsSender).IsAssignableFrom(type));
                    return allTypesWithImpl;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, nameof(TryGetCustomProviderTypesFromDll), dllFile);
                }

                // An unreadable DLL adds no types, and the scan of the remaining files goes on.
                return new List<Type>();
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
