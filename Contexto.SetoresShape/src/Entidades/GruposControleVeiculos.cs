namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// A single vehicle's membership in a control group; the device and operation keys are
    /// optional.
    /// </summary>
    public class GruposControleVeiculos
    {
        public int Codigo { get; set; }
        public int CodigoGrupoControle { get; set; }
        public int CodigoVeiculo { get; set; }
        // Apenas para não quebrar a aplicação na hora de gravar o novo grupo de controle indevidamente
        public int? CodigoDispositivo { get; set; }
        public int? CodigoOperacoes { get; set; }
    }
}
