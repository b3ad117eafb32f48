// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Contexto.Comum.Contratos { }
namespace Dalnolia.Infra.RabbitMQMessage { }
namespace Dominio.Comum.Contratos.Servicos { }
namespace Dominio.Comum.EntidadesProxy { }
namespace Dominio.Geral.Contratos.Aplicacao { }
namespace Dominio.Geral.Especificacao.Queries { }
namespace Dominio.Geral.ObjetoValor.Graficos { }
namespace Dominio.Geral.ObjetoValor.RalriLio { }
namespace Dominio.Operacao.Contratos.Eventos { }
namespace Dominio.Operacao.Contratos.Servicos { }
namespace Dominio.Operacao.Especificacao.Verificacoes { }
namespace Dominio.Operacao.ObjetoValor.RabbitMQ { }
namespace Dominio.Sistema.Entidades { }
namespace InfraEstrutura.Geral.Dominio.CQRS { }
namespace InfraEstrutura.Utilidades { }
