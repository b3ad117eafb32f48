using System.Collections.Generic;
using Dominio.EditorLinhas.ObjetoValor;

namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação da Linha na tela de edição: o que a tela envia para salvar e o que recebe da linha salva
    /// </summary>
    public class LinhaEditarViewModel
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public string Cor { get; set; }
        public int TipoComboio { get; set; }

        /// <summary>
        /// Datas em texto, como a tela as mostra e envia.
        /// </summary>
        public string VigenciaDe { get; set; }
        public string VigenciaAte { get; set; }

        public bool CriarItinerarioAutomatico { get; set; }
        public bool CriarPontoOnibusAutomatico { get; set; }
        public bool HomologarPontoOnibusAutomatico { get; set; }
        public bool AtivoANTT { get; set; }

        public bool IsAtiva { get; set; }
        public bool IsEdicao { get; set; }
        public bool IsInativa { get; set; }

        /// <summary>
        /// Imagem do mapa da linha, enviada pela tela ao salvar.
        /// </summary>
        public string ScreenShot { get; set; }
        public string Mensagem { get; set; }

        public List<LinhaEnlaceOV> LinhasEnlaces { get; set; }
        public List<LinhaEntidadeViewModel> Terminais { get; set; }
        public List<LinhaEntidadeViewModel> PontosOnibus { get; set; }

        #endregion
    }
}
