// Stand-in for the maker's version-check server behind RestDefaultUrl: POST /api/VersionCheck
// compares the posted app version with the minimum version given at start (--MinimumVersion).
using A_OrderTool.Shared.DtoModels;

var app = WebApplication.CreateBuilder(args).Build();
var minimum = Version.Parse(app.Configuration["MinimumVersion"] ?? "1.0.0");
var serverVersion = new VersionDto { Major = minimum.Major, Minor = minimum.Minor, Build = Math.Max(minimum.Build, 0) };

app.MapPost("/api/VersionCheck", (VersionDto clientVersion) =>
{
    var isVersionCorrect = new Version(clientVersion.Major, clientVersion.Minor, clientVersion.Build) >= new Version(serverVersion.Major, serverVersion.Minor, serverVersion.Build);
    return new RalvirixEasyMigrateResponseDto<RalvirixEasyMigrateVersionDto>
    {
        IsSucces = true,
        HasResult = true,
        Result = new RalvirixEasyMigrateVersionDto
        {
            ClientVersion = clientVersion,
            ServerVersion = serverVersion,
            IsVersionCorrect = isVersionCorrect,
            Message = isVersionCorrect ? string.Empty : $"Version {clientVersion.Major}.{clientVersion.Minor}.{clientVersion.Build} is outdated: version {minimum.ToString(3)} or newer is required.",
        },
    };
});

app.Run();
