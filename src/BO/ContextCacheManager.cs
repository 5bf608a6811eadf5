/*
 * String-keyed dictionary of objects that also keeps the business context it was created for,
 * readable but not replaceable.
 */
using System.Collections.Generic;

namespace MELDADEX.APP.BO
{
    public class ContextCacheManager : Dictionary<string, object>
    {
        private IBusinessContext _context;

        public ContextCacheManager(IBusinessContext context)
        {
            _context = context;
        }

        public IBusinessContext Context
        {
            get { return _context; }
        }
    }
}
