// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Responses.Accounts;

public class AccountResponse
{
}

public class AccountRoleResponse
{
}

public class AvatarsResponse
{
}

public class ConsentStatusResponse
{
}

public class LockStatusResponse
{
}

public class OrganizationResponse
{
}

public class VerificationStatusResponse
{
}
