/*
 * Holds a person record with Nome and Matricula inside a company, plus an Apagado string flag.
 */
namespace Contexto.Setores.Entidades
{
    public class Motoristas
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Matricula { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
    }
}
