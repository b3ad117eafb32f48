/*
 * Carries the data to record an occurrence on an alarm: the alarm code, title, observation,
 * occurrence date, the sector and sector-fulfilment codes, and the Pacman stretch justifications.
 */
using System;
using System.Collections.Generic;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class SalvarOcorrenciaComando : Comando
    {        
        public int CodigoAlarme { get; set; }        
        public String Titulo { get; set; }        
        public String Observacao { get; set; }        
        public DateTime DataOcorrencia { get; set; }        
        public String Status { get; set; }        
        public int CodigoSetor { get; set; }        
        public int CodigoSetorCumprimento { get; set; }        
        /// <summary>
        /// Kept as the IEnumerable it was given, so a lazy sequence is evaluated again each time it
        /// is enumerated.
        /// </summary>
        public IEnumerable<Pacman> JustificativasTrechos { get; set; }

        public SalvarOcorrenciaComando(int codigoAlarme, String titulo, String observacao, DateTime dataOcorrencia, int codigoSetor, int codigoSetorCumprimento, IEnumerable<Pacman> justificativasTrechos)
        {
            CodigoAlarme = codigoAlarme;
            Titulo = titulo;
            Observacao = observacao;
            DataOcorrencia = dataOcorrencia;
            CodigoSetor = codigoSetor;
            JustificativasTrechos = justificativasTrechos;
            CodigoSetorCumprimento = codigoSetorCumprimento;
        }
    }
}
