/*
 * Holds one Pacman record: integer coordinates, Trena readings, its SetorRota, route code and
 * sequence, street names, justification text, a selection flag and a radius. Nothing here computes
 * or validates these fields.
 */
using Contexto.Setores.Entidades;
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class Pacman
    {
        public Int32 Codigo { get; set; }

        public Int32? Latitude { get; set; }

        public Int32? Longitude { get; set; }

        public String Cumprido { get; set; }

        public Int32? CodigoTrecho { get; set; }

        public Int32? Trena { get; set; }

        public Int32? TrenaDelta { get; set; }

        public Int32? TrenaDeltaAbs { get; set; }

        public SetorRota SetorRota { get; set; }

        /// <summary>
        /// These three are non-nullable, so an unset value reads as 0 rather than null, unlike the
        /// nullable fields around them.
        /// </summary>
        public int CodigoRota { get; set; }
        public int Sequencia { get; set; }
        public int OrdemCumprido { get; set; }

        public DateTime? DataHora { get; set; }

        public string Rua { get; set; }

        public string TransversalInicio { get; set; }

        public string TransversalFim { get; set; }

        public string Tipo { get; set; }

        public string JustificativaTrechoSelecionada { get; set; }

        public string Observacao { get; set; }

        public string DescricaoJustObservacao { get; set; }

        public bool Selecionado { get; set; }

        public Int32? CodigoSetor { get; set; }

        public Int32? Raio { get; set; }
    }
}
