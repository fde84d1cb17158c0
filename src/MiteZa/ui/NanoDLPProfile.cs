/*
 * Holds one profile's identifier, title, description, cure time and depth as plain strings, each
 * behind a get/set property with no checks.
 */
namespace MiteZa.ui
{
    public class NanoDLPProfile
    {
        private string profileId;
        private string title;
        private string desc;
        /// <summary>
        /// Cure time and depth are kept as text, and nothing here parses or converts them; the
        /// setters store null or any string unchanged.
        /// </summary>
        private string cureTime;
        private string depth;

        public string ProfileID { get { return profileId; } set { this.profileId = (value); } }
        public string Title { get { return title; } set { this.title = (value); } }
        public string Desc { get { return desc; } set { this.desc = (value); } }
        public string CureTime { get { return cureTime; } set { this.cureTime = (value); } }
        public string Depth { get { return depth; } set { this.depth = (value); } }
    }
}
