/*
 * Stores one user's saved filter. Most criteria are strings whose inner format the class does not
 * define, alongside a timestamp, an optional in-memory list of line codes and a link back to the
 * Usuario. The class is marked serializable, so a serializer can handle the whole object graph.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    [Serializable()]
    public class FiltroUsuario
    {
        /// <summary>
        /// Gives every string property an empty value, so callers can read or append without null
        /// checks. LinhasUsuario and Usuario are still left null.
        /// </summary>
        public FiltroUsuario()
        {
            Terminais = string.Empty;
            Linhas = string.Empty;
            Veiculos = string.Empty;
            Tabelas = string.Empty;
            TiposAlarmes = string.Empty;
            StatusFcv = string.Empty;
            StatusAlarme = string.Empty;
            // DateTime.Now is the machine's local time, not UTC. DataHora is nullable but starts
            // out set.
            DataHora = DateTime.Now;
            LinhasOrigens = string.Empty;
            this.Operacoes = string.Empty;
            this.Motoristas = string.Empty;
            this.EstadosFCVAtiva = string.Empty;
            this.EstadosFCVInativa = string.Empty;
            this.EstadosFCVFinalizada = string.Empty;
            this.Ordenar = string.Empty;
        }

        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string Terminais { get; set; }
        public string Linhas { get; set; }
        public string LinhasOrigens { get; set; }
        public string Operacoes { get; set; }
        public string Veiculos { get; set; }
        public string Tabelas { get; set; }
        public string TiposAlarmes { get; set; }
        public string StatusFcv { get; set; }
        public string StatusAlarme { get; set; }
        public DateTime? DataHora { get; set; }
        public string Motoristas { get; set; }
        
        public string EstadosFCVAtiva { get; set; }
        public string EstadosFCVInativa { get; set; }
        public string EstadosFCVFinalizada { get; set; }

        /// <summary>
        /// NotMapped keeps Ordenar out of the database mapping, so its value lives only in memory.
        /// </summary>
        [NotMapped]
        public string Ordenar { get; set; }

        public virtual Usuario Usuario { get; set; }

        /// <summary>
        /// Not virtual and not set by the constructor, so it is null until assigned.
        /// </summary>
        public List<int> LinhasUsuario { get; set; }
    }
}
