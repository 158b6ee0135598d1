namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>A user who signs in with a password: administrator or caregiver.</summary>
    public abstract class NonResidentAdlUser : BaseAdlUser, INonResidentAdlUser
    {
        public string Password { get; set; }
        public UserPasswordExpiredStateEnum PasswordExpiredState { get; set; }
    }
}
