/*
 * Contract for asking a remote service whether the client's version is still accepted.
 */
using A_OrderTool.Shared.DtoModels;
using A_OrderTool.Shared.Framework;

namespace A_OrderTool.Domain.Services.Interfaces
{
    public interface IRestServices
    {
        Task<ApplicationActionResult> IsAppVersionValidAsync(VersionDto clientVersion, string baseUrl);
    }
}
