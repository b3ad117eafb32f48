/*
 * Holds a sector's current status with the vehicle's last position and time, built either from a
 * flat query row or from a sector entity. The query constructor copies every status column into a
 * new OperacoesStatusSetores, while the entity constructor copies only code, operation and
 * description, leaving the other status fields at their defaults. AtualizaStatus, visible only
 * inside this assembly, swaps the whole status object.
 */
using System;
using Contexto.Setores.Entidades;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;

namespace Dominio.Setores.ObjetoValor
{
    public class StatusSetor
    {
        /// <summary>
        /// Leaves StatusSetores null, both coordinates at zero and DataHora null until set.
        /// </summary>
        public StatusSetor()
        {
            
        }
        /// <summary>
        /// Reads query directly, so a null query throws NullReferenceException; the byte arrays for
        /// sounds are passed on as the same array objects.
        /// </summary>
        public StatusSetor(StatusSetorQuery query)
        {
            Latitude = query.Latitude;
            Longitude = query.Longitude;
            DataHora = query.DataHora;
            StatusSetores = new OperacoesStatusSetores
            {
                Codigo = query.Codigo,
                CodigoOperacao = query.CodigoOperacao,
                Cor = query.Cor,
                CorPeriodicoDentro = query.CorPeriodicoDentro,
                CorPeriodicoFora = query.CorPeriodicoFora,
                Descricao = query.Descricao,
                FinalizaSetor = query.FinalizaSetor,
                IniciaColeta = query.IniciaColeta,
                IniciaSetor = query.IniciaSetor,
                Inoperante = query.Inoperante,
                Minerado = query.Minerado,
                MostraMsg = query.MostraMsg,
                MostraMsgDentro = query.MostraMsgDentro,
                MostraMsgFora = query.MostraMsgFora,
                NivelStatus = query.NivelStatus,
                NotificaStatus = query.NotificaStatus,
                Socorro = query.Socorro,
                Som = query.Som,
                SomDentro = query.SomDentro,
                SomFora = query.SomFora,
                TempoSom = query.TempoSom,
                TempoSomDentro = query.TempoSomDentro,
                TempoSomFora = query.TempoSomFora,
                TocaSom = query.TocaSom,
                TocaSomDentro = query.TocaSomDentro,
                TocaSomFora = query.TocaSomFora,
                VerificaPeriodicoDentro = query.VerificaPeriodicoDentro,
                VerificaPeriodicoFora = query.VerificaPeriodicoFora
            };
        }
        /// <summary>
        /// Reads setor.Veiculo and setor.Status, so both must be non-null; position and time come
        /// from the vehicle, code and description from the status, and CodigoOperacao from the
        /// sector itself.
        /// </summary>
        public StatusSetor(TSetor setor)
        {
            Latitude =   setor.Veiculo.Latitude;
            Longitude =  setor.Veiculo.Longitude;
            DataHora =   setor.Veiculo.DataHora;
            StatusSetores = new OperacoesStatusSetores
            {
                Codigo = setor.Status.Codigo,
                CodigoOperacao = setor.CodigoOperacao,
                Descricao = setor.Status.Descricao
            };
        }

        public OperacoesStatusSetores StatusSetores { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime? DataHora { get; set; }
        /// <summary>
        /// Replaces the reference outright rather than copying fields, so later changes to the
        /// passed object show here.
        /// </summary>
        internal void AtualizaStatus(OperacoesStatusSetores status) => StatusSetores = status;
    }
}
