/*
 * Holds a replaceable business context that other objects read through Context.
 */
namespace MELDADEX.APP.BO
{
    public class ContextAccessManager
    {
        private IBusinessContext _context;

        public IBusinessContext Context
        {
            get { return _context; }
            set { _context = value; }
        }
    }
}
