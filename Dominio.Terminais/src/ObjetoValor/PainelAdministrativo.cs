/*
 * Row of the administrative panel view, joining a panel with its company, location, device,
 * template and lines, plus a status text and a UTC status timestamp.
 */
using Contexto.Terminais.Tipos;
using System;
using System.Collections.Generic;

namespace Dominio.Terminais.ObjetoValor
{
    public class PainelAdministrativo
    {
        public int Codigo { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Recomputed on every read from Status through StatusPainelAdministrativo.GetValue.
        /// Changing Status changes this text as well.
        /// </summary>
        public string DescricaoStatus
        {
            get
            {
                return Dominio.Terminais.Enumeradores.StatusPainelAdministrativo.GetValue(Status);
            }
        }

        public int CodigoEmpresa { get; set; }
        public string DescricaoEmpresa { get; set; }

        public string CodigoLocal { get; set; }
        public string DescricaoLocal { get; set; }

        public int CodigoDispositivo { get; set; }
        public string DescricaoDispositivo { get; set; }

        public int CodigoTemplate { get; set; }
        public string DescricaoTemplate { get; set; }
        public string Identificador { get; set; }

        /// <summary>
        /// Not initialized, so it is null until assigned.
        /// </summary>
        public List<LinhaTerminal> Linhas { get; set; }

        private DateTime _DataAtualizacaoStatus;

        /// <summary>
        /// Reads convert the stored value to UTC: Local values are shifted, Utc values are
        /// unchanged, and Unspecified values are treated as local time.
        /// </summary>
        public DateTime DataAtualizacaoStatus
        {
            get { return _DataAtualizacaoStatus.ToUniversalTime(); }
            set { _DataAtualizacaoStatus = value; }
        }
    }
}
