/*
 * Stores password history as a plain list of entries, each holding a user name, password and
 * update time. The newest entry by update time counts as current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Aspects;

namespace BL.Credentials.PasswordPolicy
{
    public class PasswordHistoryGenerations : List<IPasswordHistoryGeneration>, IPasswordHistoryGenerations
    {
        public PasswordHistoryGenerations()
        {
        }

        /// <summary>
        /// Sorts newest first and takes the head, so an empty list returns null. The sort is
        /// stable, so among entries sharing the latest time the earliest added wins.
        /// </summary>
        public IPasswordHistoryGeneration GetCurrent()
        {
            try
            {
                return this.OrderByDescending(o => o.UpdateTime).FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    public class PasswordHistoryGeneration : IPasswordHistoryGeneration
    {
        string _user;
        string _password;
        DateTime _date;

        public PasswordHistoryGeneration()
        {
        }

        public string UserName
        {
            get => this._user;
            set => this._user = value;
        }

        public string Password
        {
            get => this._password;
            set => this._password = value;
        }

        /// <summary>
        /// Only this value decides which entry is current. An entry left at the default DateTime
        /// sorts last.
        /// </summary>
        public DateTime UpdateTime
        {
            get => this._date;
            set => this._date = value;
        }

    }

}
