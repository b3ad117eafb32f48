/*
 * Holds a numeric code and a name, with no behavior.
 */
namespace Dominio.Autenticador.ObjetoValor
{
    public class EmpresaAuth
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
