namespace Lantevan.Transport
{
    /// <summary>
    /// One advertised game. bannerLink is empty for games shown by their icon only; the feature
    /// links are the full-screen images for portrait (S) and landscape (H) screens.
    /// </summary>
    public class GameAdBanner
    {
        public string packageName;
        public string gameName;
        public string desc;
        public string marketLink;
        public string httpLink;
        public string iconLink;
        public string bannerLink;
        public string featureHLink;
        public string featureSLink;
    }
}
