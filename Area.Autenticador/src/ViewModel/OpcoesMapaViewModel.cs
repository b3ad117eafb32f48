/*
 * Supplies the map type and maps API key to a Knockout module that has a fixed template, name, id
 * and title.
 */
using Area.Comum.Enumeradores;
using Area.Comum.Models;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;

namespace Area.Autenticador.ViewModel
{
	public class OpcoesMapaViewModel
	{
		public OpcoesMapaViewModel(ConfiguracoesGeraisCache configuracoesGeraisCache)
		{
			// Both values come from the cache when one is given and otherwise from
			// ConfiguracoesGerais, so a null cache still yields a filled Data object.
			Data = new
			{
				EMapType = configuracoesGeraisCache != null ? configuracoesGeraisCache.MapType : ConfiguracoesGerais.GetMapType(),
				ApiKeyMapsGoogle = configuracoesGeraisCache != null ? configuracoesGeraisCache.Key : ConfiguracoesGerais.GetKeyMap()
			};
		}

		public string Template
		{
			get { return "opcoes-mapa-tpl"; }
		}
		public string ViewModelKnockout
		{
			get { return "OpcoesMapaViewModel"; }
		}
		public string ModuloId
		{
			get { return IdentificadoresModulos.OpcoesMapa.Descricao(); }
		}
		public string Titulo
		{
			get { return "Mapa"; }
		}

		public object Data { get; set; }
	}
}
