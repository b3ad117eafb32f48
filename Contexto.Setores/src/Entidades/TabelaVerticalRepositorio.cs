// ReSharper disable UnusedAutoPropertyAccessor.Global
namespace Contexto.Setores.Entidades
{
    public class TabelaVerticalRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public int CodigoTabela { get; set; }
        public int CodigoCampo { get; set; }
        /// <summary>
        /// The value is held as an integer or as a string. Both may be set or both left empty,
        /// since the class enforces no choice between them.
        /// </summary>
        public int? ValorInteiro { get; set; }
        public string ValorString { get; set; }
        public string Apagado { get; set; }
    }
}
