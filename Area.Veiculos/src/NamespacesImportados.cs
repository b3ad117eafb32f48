// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Area.Comum.Components { }
namespace Area.Comum.Filtros { }
namespace Area.Comum.Services { }
namespace Area.Comum.Util.Filtros { }
namespace Area.Operacao.Util { }
namespace Dominio.Veiculos.Consultas { }
namespace Dominio.Veiculos.Contratos.Infra { }
namespace Dominio.Veiculos.Filtros { }
namespace Dominio.Veiculos.ObjetoValor.Delegates { }
namespace Dominio.Veiculos.ObjetoValor.Envelope.Response { }
namespace Dominio.Veiculos.Rastreamento.ComunicacaoInterna { }
