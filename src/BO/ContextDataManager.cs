/*
 * List of objects that also keeps the business context passed to its constructor, exposed
 * read-only.
 */
using System.Collections.Generic;

namespace MELDADEX.APP.BO
{
    public class ContextDataManager : List<object>
    {
        private IBusinessContext _context;

        public ContextDataManager(IBusinessContext context)
        {
            _context = context;
        }

        public IBusinessContext Context
        {
            get { return _context; }
        }
    }
}
