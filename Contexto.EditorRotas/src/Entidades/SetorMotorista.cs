/*
 * Plain data record that holds a route code and an Apagado flag string.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class SetorMotorista
    {
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }
        public string Apagado { get; set; }
    }
}
