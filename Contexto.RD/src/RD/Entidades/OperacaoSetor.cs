namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Link between an operation, a sector and an agenda.
    /// </summary>
    public class OperacaoSetor
    {
        public int Codigo { get; set; }

        public int CodigoOperacao { get; set; }

        public int CodigoSetor { get; set; }

        public int CodigoAgenda { get; set; }
    }
}
