using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// The latest news bulletin; each page is HTML, in reading order.
    /// </summary>
    public class BulletinEntity : Entity
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public IEnumerable<string> PageContent { get; set; }
        public int PageCount => PageContent.Count();

        /// <summary>
        /// Pages may be added in any order; Build sorts them by their order value.
        /// </summary>
        public class Builder
        {
            private readonly List<KeyValuePair<int, string>> _pages = new List<KeyValuePair<int, string>>();

            public int Id { get; set; }
            public string Title { get; set; }

            public void AddPage(string content, int order)
            {
                _pages.Add(new KeyValuePair<int, string>(order, content));
            }

            public BulletinEntity Build()
            {
                return new BulletinEntity
                {
                    Id = Id,
                    Title = Title,
                    PageContent = _pages.OrderBy(page => page.Key).Select(page => page.Value).ToList()
                };
            }
        }
    }
}
