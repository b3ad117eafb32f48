using Dominio.Comum.Enumeradores;

namespace Dominio.ObjetosDeValor.Enumeradores
{
    /// <summary>
    /// Nomes com que os filtros da operação listam os tipos de alarme; cada valor é o código do
    /// tipo em TiposAlarme.
    /// </summary>
    public static class EnumL
    {
        public enum TipoAlarme
        {
            QuebraDeItinerario = TiposAlarme.QuebraItinerario,
            ChegadaAdiantada = TiposAlarme.ChegadaAdiantada,
            ChegadaAtrasada = TiposAlarme.ChegadaAtrasada,
            SaidaAdiantada = TiposAlarme.SaidaAdiantada,
            SaidaAtrasada = TiposAlarme.SaidaAtrasada,
            FormacaoComboio = TiposAlarme.FormacaoComboio,
            SupressaoViagem = TiposAlarme.SupressaoViagem,
            VelocidadeComRestricaoChuva = TiposAlarme.RotogramaExcessoVelocidadeComChuva,
            VelocidadeComRestricaoSemChuva = TiposAlarme.RotogramaExcessoVelocidadeSemChuva,
            Parado = TiposAlarme.RotogramaParadaIndevida,
            RestricaoHorario = TiposAlarme.RotogramaRestricaoHorario,
            QuebraDePlanejamento = TiposAlarme.QuebraPlanejamento,
            AtrasoDeOperacao = TiposAlarme.AtrasoOperacao
        }
    }
}
