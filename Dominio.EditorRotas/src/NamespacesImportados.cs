// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Aplicacao.Geral.MapProfile { }
namespace Comum.Geral.DTO { }
namespace Contexto.EditorRotas.ObjetoValor { }
namespace Dominio.Comum.FabricaDependencia { }
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos.Modelo { }
namespace Dominio.Geral.Contratos.Aplicacao { }
namespace Dominio.Geral.ObjetoValor { }
namespace Dominio.Geral.Utilitarios { }
namespace InfraEstrutura.Contratos.Eventos { }
namespace InfraEstrutura.Extensions { }
namespace InfraEstrutura.Extensions.IEnumerable { }
