/*
 * Holds one application's display data, and for Silverlight applications rewrites the stored URL
 * whenever it is read.
 */
using System;

namespace Area.Autenticador.ViewModel
{
	public class AplicativoViewModel
	{
		private string _url;

		public int Codigo { get; set; }

		public int CodigoEmpresa { get; set; }

		public string Nome { get; set; }

		public string Icone { get; set; }

		public string Cor { get; set; }

		public string Url
		{
			get
			{
				if (FlagAppSilverlight)
				{
					string url = _url;

					if (url == null || url.Contains("u={0}") || !url.Contains("?"))
						return url;

				    // This expects a "?" in the URL. A URL without one is returned as it is
				    // above.
				    string[] pastaAppSilver = url.Split('?');

					// Only the first two pieces are used, so text after a second '?' is not
					// included.
					return pastaAppSilver[0] + "?u={0}&wb=http://" + pastaAppSilver[1] + "/Bin";
				}

				return _url;
			}
			set
			{
				_url = value; 
			} 
		}
        
        public string Apagado { get; set; }

		public string PermitirTodosUsuarios { get; set; }

        public string Autenticador { get; set; }

		public int? CodigoAutenticadorImportacao { get; set; }

		public string NomeAplicativoAutenticador { get; set; }

		public int Tipo { get; set; }

		public bool ItemSelecionado { get; set; }

		public string Porta { get; set; }

        public bool AplicativoUsuarioSelecionado { get; set; }

		public bool FlagAppSistema { get; set; }

	    public int UsuarioAutenticador { get; set; }

		public bool FlagAppSilverlight { get; set; }
	}
}
