/*
 * String-keyed dictionary of objects that remembers the business context given at construction,
 * exposed read-only.
 */
using System.Collections.Generic;

namespace MELDADEX.APP.BO
{
    public class DictionaryManager : Dictionary<string, object>
    {
        private IBusinessContext _context;

        public DictionaryManager(IBusinessContext context)
        {
            _context = context;
        }

        public IBusinessContext Context
        {
            get { return _context; }
        }
    }
}
