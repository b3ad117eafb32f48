/*
 * Column settings for a panel grid under one template configuration. Most columns come as a pair
 * of a Descricao string and an Exibe TiposLogicos switch. A few switches have no text, and there
 * is also a rounding switch and two sort strings.
 */
using Contexto.Terminais.Tipos;

namespace Contexto.Terminais.Entidades
{
    public class TemplateConfigColunas
    {        
        public int Codigo { get; set; }        
                
        public int CodigoTemplateConfig { get; set; }

        /// <summary>
        /// Each Descricao/Exibe pair belongs to one column; add or remove them together so every
        /// column keeps both its text and its switch.
        /// </summary>
        public string DescricaoHorario { get; set; }        
        public TiposLogicos ExibeHorario { get; set; }
        
        public string DescricaoLinha { get; set; }        
        public TiposLogicos ExibeLinha { get; set; }
        
        public string DescricaoOrigem {get;set;}        
        public TiposLogicos ExibeOrigem { get; set; }
        
        public string DescricaoDestino {get;set;}        
        public TiposLogicos ExibeDestino { get; set; }
        
        public string DescricaoCadeirante {get;set;}        
        public TiposLogicos ExibeCadeirante { get; set; }
        
        public string DescricaoProximoTerminal {get;set;}        
        public TiposLogicos ExibeProximoTerminal { get; set; }
        
        /// <summary>
        /// Three numbered expected-arrival columns, Um, Dois and Tres, each with its own text and
        /// switch.
        /// </summary>
        public string DescricaoChegadaPrevistaUm {get;set;}        
        public TiposLogicos ExibeChegadaPrevistaUm { get; set; }
        
        public string DescricaoChegadaPrevistaDois {get;set;}        
        public TiposLogicos ExibeChegadaPrevistaDois { get; set; }
        
        public string DescricaoChegadaPrevistaTres {get;set;}        
        public TiposLogicos ExibeChegadaPrevistaTres { get; set; }
        
        public string DescricaoTipo {get;set;}        
        public TiposLogicos ExibeTipo { get; set; }
        
        public string DescricaoAproximacao { get; set; }        
        public TiposLogicos ExibeAproximacao { get; set; }

        public string DescricaoTextoAproximado { get; set; }        
        public TiposLogicos ExibeTextoAproximado { get; set; }

        public string DescricaoTextoDentroTerminal { get; set; }        
        public TiposLogicos ExibeTextoDentroTerminal { get; set; }

        public string DescricaoDistancia { get; set; }        
        public TiposLogicos ExibeDistancia { get; set; }
        
        /// <summary>
        /// Arredondar has no text of its own, and nothing here ties it to the distance column
        /// beside it.
        /// </summary>
        public TiposLogicos Arredondar { get; set; }
        
        public string DescricaoPlataforma { get; set; }        
        public TiposLogicos ExibePlataforma { get; set; }
        
        public string DescricaoVeiculo { get; set; }        
        public TiposLogicos ExibeVeiculo { get; set; }       
                
        /// <summary>
        /// ExibeIcone and the two identifier switches after it have no matching Descricao field.
        /// </summary>
        public TiposLogicos ExibeIcone { get; set; }

        public TiposLogicos ExibeIdentificadorVeiculo { get; set; }

        public TiposLogicos ExibeIdentificadorLinha { get; set; }

        public virtual TemplateConfig TemplateConfig { get; set; }   

        /// <summary>
        /// Ordenacao and Ordem are plain strings, so this class checks no sort field or direction.
        /// </summary>
        public string Ordenacao { get; set; }

        public string Ordem { get; set; }

        /// <summary>
        /// Two more switches without text, declared after the navigation property.
        /// </summary>
        public TiposLogicos ExibeChegadaTerminal { get; set; }

        public TiposLogicos ExibeHorarioProxTerminal { get; set; }
    }
}
