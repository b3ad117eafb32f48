/*
 * Stores one driver telemetry alarm for a vehicle, with its parameter descriptions and dynamic
 * information values held in two related collections. Three properties are marked NotMapped, so
 * Entity Framework keeps them out of the table. InformacoesAdicionais is rebuilt on every read by
 * pairing the two collections, so both must be loaded and the same size before it returns any
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class VeiculoATelemetriaMotorista
    {
        #region [ Propriedades ]
        public int CodigoAlarme { get; set; }
        public string Status { get; set; }
        public DateTime DataHoraAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string DescricaoAlarme { get; set; }
        public string IdentificadorTipo { get; set; }
        public string Motorista{ get; set; }
        public int CodigoOperacoes { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string InformacoesAdicionais
        {
            get
            {
                System.Text.StringBuilder informacoes = new System.Text.StringBuilder();
                // Returns empty text when either collection is null or their counts differ. No
                // partial pairing is attempted.
                if (Parametros != null && InformacoesDinamicas != null && Parametros.Count == InformacoesDinamicas.Count)
                {
                    // Each list is sorted by its own code, and the two are joined by position.
                    // Example: parameters 7 and 3 with informations 20 and 10 give the pairs 3
                    // with 10 and 7 with 20.
                    System.Collections.Generic.List<Entidades.VeiculoAlarmeParametro> listParametros = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(Parametros, i => i.CodigoParametro));
                    System.Collections.Generic.List<Entidades.VeiculoAlarmeInfDin> listInfDin = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(InformacoesDinamicas, i => i.Codigo));

                    for (int i = 0; i < Parametros.Count; i++)
                    {
                        // Every line except the last gets a trailing space, and AppendLine still
                        // ends the last line with a newline.
                        string mascara = (i == (Parametros.Count - 1) ? "{0}: {1}" : "{0}: {1} ");
                        informacoes.AppendLine(string.Format(mascara, listParametros[i].DescricaoParametro, listInfDin[i].Informacao));
                    }
                }

                return informacoes.ToString();
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string DescricaoAlarmeUsuario { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Alertar { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int CodigoEmpresa { get; set; }
        #endregion
        #region [ Relacionamentos ]
        public virtual ICollection<VeiculoAlarmeParametro> Parametros { get; set; }
        public virtual ICollection<VeiculoAlarmeInfDin> InformacoesDinamicas { get; set; }

        #endregion
    }
}
