/*
 * Contract for turning HTML pages into settings models or numbered post parameters, plus two
 * checks that throw on an auto-logout page or on an address book response containing a head
 * element.
 */
using A_OrderTool.Shared.Models;

namespace A_OrderTool.HtmlScraper.Services.Interfaces
{
    public interface IHtmlScraperService
    {
        public NetworkSettings ScrapeNetworkSettings(string htmlPage);
        public ProxySettings ScrapeProxySettings(string htmlPage);
        public SmtpSettings ScrapeSmtpSettings(string htmlPage);
        public FolderData ScrapeFolderData(string htmlPage);
        public TrayConfiguration ScrapeTrayConfiguration(string htmlPage);
        public List<PostParameter> ScrapeAll(string htmlPage, bool pswd = false);
        public void CheckLogout(string htmlPage);
        public void CheckAddressbook(string htmlPage);
    }
}
