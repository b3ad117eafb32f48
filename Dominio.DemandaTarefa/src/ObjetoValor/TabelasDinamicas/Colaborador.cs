/*
 * Holds a collaborator's group code, name and registration number. NomeFormatado joins them, so
 * 123 and "ABC" give "123 - ABC".
 */
namespace Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas
{
    public class Colaborador
    {
        public int CodigoGrupo { get; set; }
        public string Nome { get; set; }
        public int Matricula { get; set; }
        public string NomeFormatado { get { return Matricula + " - " + Nome; } }
    }
}
