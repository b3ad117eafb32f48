namespace Dominio.Setores.ObjetoValor
{
    /// <summary>
    /// Has no access modifier, so it is internal: one sector's total, burned and out-of-order
    /// distances.
    /// </summary>
    class SetorCumprimentoPercentualQueima
    {
        public int CodigoSetor { get; set; }
        public int DistanciaTotal { get; set; }
        public int DistanciaQueimada { get; set; }
        public int DistanciaForaOrdem { get; set; }
    }
}
