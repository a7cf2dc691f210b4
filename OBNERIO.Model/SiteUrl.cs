/*
 * Holds five strings (name, path, pattern, page and query string) as one object, with no behaviour
 * beyond storing them. Values arrive either through the five-argument constructor or through the
 * properties afterwards. Each property reads and writes its own backing field directly, so nothing
 * is derived, checked or shared between members.
 */
namespace OBNERIO.Model
{
    public class SiteUrl
    {
        private string _name;
        private string _path;
        private string _pattern;
        private string _page;
        private string _querystring;
        /// <summary>
        /// Leaves all five fields null until the properties are set.
        /// </summary>
        public SiteUrl()
        {
        }
        /// <summary>
        /// Each argument is stored exactly as given, without validation, so null or empty strings
        /// pass through unchanged.
        /// </summary>
        public SiteUrl(string name,  string path,  string pattern,  string page,  string querystring)
        {
            this._path = path;
            this._name = name;
            this._pattern = pattern;
            this._page = page;
            this._querystring = querystring;
        }
        public string Name
        {
            set
            {
                this._name = value;
            }
            get
            {
                return this._name;
            }
        }
        public string Path
        {
            set
            {
                this._path = value;
            }
            get
            {
                return this._path;
            }
        }
        public string Pattern
        {
            set
            {
                this._pattern = value;
            }
            get
            {
                return this._pattern;
            }
        }
        public string Page
        {
            set
            {
                this._page = value;
            }
            get
            {
                return this._page;
            }
        }
        public string QueryString
        {
            set
            {
                this._querystring = value;
            }
            get
            {
                return this._querystring;
            }
        }
    }
}
