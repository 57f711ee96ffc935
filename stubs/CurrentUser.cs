// Sign-in stand-in for ABP's current user and permission checker (not served by NuGet here):
// anonymous with no permissions until the host's or a test's own call signs it in.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Users;

public class CurrentUser : ISingletonDependency
{
    private bool _isAuthenticated;
    private HashSet<string> _permissions = new();

    public void SignIn(params string[] permissions)
    {
        _isAuthenticated = true;
        _permissions = new HashSet<string>(permissions);
    }

    /// <summary>A null policy needs only a signed-in user.</summary>
    public void Check(string policyName)
    {
        if (!_isAuthenticated || policyName != null && !_permissions.Contains(policyName))
        {
            throw new UnauthorizedAccessException($"Authorization failed for policy '{policyName ?? "signed-in user"}'");
        }
    }
}
