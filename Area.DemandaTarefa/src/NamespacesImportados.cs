// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Area.DemandaTarefa.Util { }
namespace Dominio.Comum.Resource { }
namespace Dominio.DemandaTarefa.Contratos.Servicos { }
namespace Dominio.DemandaTarefa.Extensions { }
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Requisicao { }
namespace InfraEstrutura.Contratos.Armazenadores { }
namespace InfraEstrutura.Contratos.Geradores { }
namespace InfraEstrutura.Contratos.Loggers { }
namespace InfraEstrutura.Contratos.Translators { }
