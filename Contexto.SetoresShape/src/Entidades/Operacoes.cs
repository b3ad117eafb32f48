namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Operation a technology is tied to through OperacaoTecnologia.
    /// </summary>
    public class Operacoes
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
