/*
 * Plain data record that pairs an instruction description with an icon string.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class RotasTrechosInstrucoes
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Icone { get; set; }
    }
}
