/*
 * Panel shift with a code, presentation text and description.
 */
namespace Contexto.Terminais.Entidades
{
    public class TurnoPainel
    {
        public int Codigo { get; set; }
        public string TextoApresentacao { get; set; }
        public string Descricao { get; set; }
    }
}
