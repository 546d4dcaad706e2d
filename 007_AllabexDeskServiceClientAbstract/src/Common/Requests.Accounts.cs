// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Requests.Accounts;

public class BlockAccountRequest
{
}

public class CheckInnRequest
{
}

public class ConfirmVerificationRequest
{
}

public class CreateAccountRequest
{
}

public class GetAccountRequest
{
}

public class GetAccountRoleRequest
{
}

public class GetAvatarsRequest
{
}

public class GetBlockStatusRequest
{
}

public class GetConsentStatusRequest
{
}

public class GetVerificationStatusRequest
{
}

public class GrantConsentRequest
{
}

public class RevokeConsentRequest
{
}

public class UnblockAccountRequest
{
}

public class UnverifyAccountRequest
{
}

public class VerifyAccountRequest
{
}
