/*
 * Authorizes a session user by running every IAccountStatusActionValidator resolved from the IoC
 * container. The user passes only if all validators pass, and any exception gives false.
 */
using System;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Credentials.Validations
{
	public class AuthorizeActionExtValidator : IAuthorizeActionExtValidator
	{
		public static string RegistrationName = nameof(AuthorizeActionExtValidator);

		public bool Authorize(IAdlSessionUser sessionUser)
		{
			try
			{
				return ValidateByAccountStatus(sessionUser);
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool ValidateByAccountStatus(IAdlSessionUser sessionUser)
		{
			try
			{
				// The first validator that rejects ends the loop; if none are registered, the
				// result is true.
				foreach (var validator in IocManager.Instance.ResolveAll<IAccountStatusActionValidator>())
				{
					if (!validator.Authorize(sessionUser))
						return false;
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
