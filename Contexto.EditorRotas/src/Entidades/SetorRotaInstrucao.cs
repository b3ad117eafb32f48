/*
 * Plain data record for a company's route instruction, holding a title, the instruction text and
 * an Apagado flag string.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class SetorRotaInstrucao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Instrucao { get; set; }
        public string Apagado { get; set; }
        public string Titulo { get; set; }
    }
}
