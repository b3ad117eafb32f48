// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Aplicacao.Geral.Contratos.Aplicacao { }
namespace Area.Comum.GerenciadorUnidadeTrabalho { }
namespace Contexto.Veiculos.Contratos { }
namespace Contexto.Veiculos.Filtros { }
namespace Contexto.Veiculos.Processors { }
namespace Dalnolia.Infra.RabbitMQ.Data.Types { }
namespace Dominio.Comum.Atendimento { }
namespace Dominio.Comum.Dadoslog { }
namespace Dominio.Comum.Interfaces { }
namespace Dominio.Comum.Metodos { }
namespace Dominio.Geral.Contratos.Servicos { }
namespace Dominio.Geral.ObjetoValor { }
namespace Dominio.Geral.Servicos.Dados { }
namespace Dominio.Geral.Util { }
namespace Dominio.Operacao.Entidades { }
namespace Dominio.Veiculos.Entidades { }
namespace Dominio.Veiculos.Enumerations { }
namespace Dominio.Veiculos.Extencoes { }
namespace Dominio.Veiculos.ModelosAplicacao { }
namespace Dominio.Veiculos.Util { }
namespace InfraEstrutura.Aplicacao.Uteis { }
namespace InfraEstrutura.Dapper.Extensions { }
namespace InfraEstrutura.Geral.Repositorio { }
