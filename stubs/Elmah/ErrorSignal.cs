// Stand-in for ELMAH's ErrorSignal (package elmah, not served here): raising an exception records it
// in the application's error log. As with ELMAH, a signal is had only inside an HTTP request.
using System;
using System.Web;

namespace Elmah
{
    public class ErrorSignal
    {
        private readonly HttpContext _contexto;

        private ErrorSignal(HttpContext contexto)
        {
            _contexto = contexto;
        }

        public static ErrorSignal FromCurrentContext()
        {
            var contexto = HttpContext.Current;
            if (contexto == null)
                throw new InvalidOperationException("ErrorSignal precisa de um contexto HTTP (HttpContext.Current é nulo).");
            return new ErrorSignal(contexto);
        }

        public void Raise(Exception e)
        {
            ErrorLog.GetDefault(_contexto).Log(new Error(e));
        }
    }
}
