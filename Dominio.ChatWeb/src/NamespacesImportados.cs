// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Aplicacao.Geral.Contratos.ControleServicoCQRS { }
namespace Aplicacao.Geral.Contratos.ControleServicoCQRS.Comandos { }
namespace Aplicacao.Geral.Contratos.ControleServicoCQRS.Cqrs { }
namespace Aplicacao.Geral.Dados { }
namespace Aplicacao.Geral.Dados.Consultas { }
namespace Aplicacao.Geral.Dados.Consultas.DashBoard.Entidade { }
namespace Aplicacao.Geral.ObjetoValor { }
namespace Aplicacao.Geral.ObjetoValor.ControleServicos { }
namespace Aplicacao.Geral.Servicos.Aplicacao { }
namespace Aplicacao.Geral.Servicos.Aplicacao.ControleServicoCQRS.Cqrs { }
namespace Aplicacao.Geral.Servicos.Aplicacao.ControleServicoCQRS.Cqrs.Controllers { }
namespace Aplicacao.Geral.Servicos.Dados { }
namespace Contexto.ChatWeb.Enumeradores { }
namespace Dominio.ChatWeb.Contratos.Servicos { }
namespace Dominio.ChatWeb.Dados { }
namespace Dominio.ChatWeb.Dados.Consultas { }
namespace Dominio.ChatWeb.Entidades { }
namespace Dominio.ChatWeb.Eventos.ChatWeb { }
namespace Dominio.Comum.Consts { }
namespace Dominio.Comum.Eventos { }
namespace Dominio.Geral.Eventos { }
namespace InfraEstrutura.Geral.ClienteGenericos { }
namespace InfraEstrutura.Geral.Configuracoes { }
