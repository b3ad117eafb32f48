/*
 * Wraps an AlarmeVeiculoAtualizacao together with a flag that marks it as new, and derives
 * everything else from it. It builds a JSON snapshot and status tests where "P" means pending, "I"
 * means invalid and any other non-null code counts as valid. Alarme must be set before any derived
 * property is read, since each one dereferences it.
 */
using InfraEstrutura;
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    [Serializable]
    public class AlarmeModelo
    {
        public AlarmeVeiculoAtualizacao Alarme { get; set; }
        public bool AlarmeNovo { get; set; }

        /// <summary>
        /// The single-argument form leaves AlarmeNovo false.
        /// </summary>
        public AlarmeModelo(AlarmeVeiculoAtualizacao alarme)
        {
            this.Alarme = alarme;
            this.AlarmeNovo = false;
        }
        public AlarmeModelo(AlarmeVeiculoAtualizacao alarme, bool alarmeNovo)
        {
            this.Alarme = alarme;
            this.AlarmeNovo = alarmeNovo;
        }
        public String AlarmeToJson
        {
            get
            {
                // Anonymous projection in which Endereco is always an empty string, and Data uses
                // the current culture's default DateTime format.
                var alarmeAtualizado = new
                {
                    Codigo = this.Alarme.Codigo,
                    Data = this.Alarme.DataHoraAlarme.ToString(),
                    Descricao = this.Alarme.DescricaoAlarme,
                    Veiculo = this.Alarme.Identificador,
                    Endereco = "",
                    Motorista = this.Alarme.Motorista,
                    Status = this.Alarme.Status,
                };
                return alarmeAtualizado.ToJson();
            }
        }
        /// <summary>
        /// These return 0 or 1 so they can be summed over a list. A null Status counts in neither,
        /// and the comparisons are case-sensitive, so "p" counts as treated.
        /// </summary>
        public int AlarmesPendentes { get { return this.Alarme.Status == null ? 0 : this.Alarme.Status.Equals("P") ? 1 : 0; } }
        public int AlarmesTratados { get { return this.Alarme.Status == null ? 0 : this.Alarme.Status.Equals("P") ? 0 : 1; } }
        public bool isPendente
        {
            get { return this.Alarme.Status != null && this.Alarme.Status.Equals("P") ? true : false; }
        }
        public bool isInvalido
        {
            get { return this.Alarme.Status != null && this.Alarme.Status.Equals("I") ? true : false; }
        }
        public bool isValido
        {
            get { return this.Alarme.Status != null && this.Alarme.Status.Equals("P") == false && this.Alarme.Status.Equals("I") == false; }
        }
    }

    public class AlarmePanico
    {
        public int CodigoAlarme { get; set; }
        public string Alarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Veiculo { get; set; }
        public string DataHora { get; set; }
        public string Data { get; set; }
        public int CodigoAlarmeEvento { get; set; }
    }
}
