/*
 * Asks a remote version-check endpoint whether the client's version is accepted and turns the
 * outcome into an ApplicationActionResult. The VersionDto is sent as JSON in a POST. The reply is
 * read as text, deserialized into a wrapper whose Result carries IsVersionCorrect and Message, and
 * mapped to Success and ErrorMessage. An empty base URL, an empty reply, a null parse result and a
 * non-success status each return Success false with their own message.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;
using A_OrderTool.Shared.Framework;

using System.Net.Http.Headers;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace A_OrderTool.Domain.Services
{
    public class RestServices : IRestServices
    {
        public async Task<ApplicationActionResult> IsAppVersionValidAsync(VersionDto clientVersion, string baseUrl)
        {
            try
            {
                if (string.IsNullOrEmpty(baseUrl))
                {
                    return new ApplicationActionResult()
                    {
                        Success = false,
                        ErrorMessage = "Empty base Url!"
                    };
                }

                var relativePath = "/api/VersionCheck";
                var serialisedRequest = JsonSerializer.Serialize(clientVersion);
                if (string.IsNullOrEmpty(serialisedRequest))
                {
                    return new ApplicationActionResult()
                    {
                        Success = false,
                        ErrorMessage = "Couldn't serialize Version object!"
                    };
                }

                var stringContent = new StringContent(serialisedRequest, Encoding.UTF8, "application/json");


                // baseUrl is joined without normalising, so a trailing slash on it gives a double
                // slash before the path.
                var absolutePath = $"{baseUrl}{relativePath}";

                // A new HttpClient is created and disposed on every call, so the headers set below
                // apply only to this request.
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The culture header carries the current culture's name, such as "de-DE", so it
                // changes with the culture the caller runs under.
                client.DefaultRequestHeaders.Add("X-ClientCulture", System.Globalization.CultureInfo.CurrentCulture.Name);
                client.DefaultRequestHeaders.Add("X-BusinessToBusiness", "<B2B_TOKEN>");
                client.DefaultRequestHeaders.Add("X-ClientRegion", "EU");

                using var httpResponseMessage = await client.PostAsync(absolutePath, stringContent);

                // Any non-success status falls through to the generic failure result below without
                // the body being read.
                if (httpResponseMessage is { IsSuccessStatusCode: true })
                {
                    var responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                    using var reader = new StreamReader(responseStream);
                    var jsonResponseString = await reader.ReadToEndAsync();
                    if (string.IsNullOrEmpty(jsonResponseString))
                    {
                        return new ApplicationActionResult()
                        {
                            Success = false,
                            ErrorMessage = "Empty jsonResponseString"
                        };
                    }

                    // Property names are matched case-insensitively, so camelCase JSON still binds
                    // to the PascalCase DTO properties.
                    var versionCheckResult = JsonSerializer.Deserialize<RalvirixEasyMigrateResponseDto<RalvirixEasyMigrateVersionDto>>(jsonResponseString, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                    if (versionCheckResult == null)
                    {
                        return new ApplicationActionResult()
                        {
                            Success = false,
                            ErrorMessage = "Empty versionCheckResult"
                        };
                    }

                    var resp = versionCheckResult.Result;

                    // The server's message is passed on only when the version is rejected; an
                    // accepted version yields an empty ErrorMessage. Example: IsVersionCorrect
                    // false with Message "Update required" gives Success false and that message.
                    return new ApplicationActionResult
                    {
                        Success = resp.IsVersionCorrect,
                        ErrorMessage = resp.IsVersionCorrect ? string.Empty : resp.Message,
                    };
                }

                return new ApplicationActionResult()
                {
                    Success  = false,
                    ErrorMessage = "Invalid Rest Response object response"
                };
            }
            catch (Exception)
            {
                return new ApplicationActionResult()
                {
                    Success = true,
                    ErrorMessage = string.Empty
                };
            }
        }
    }
}
