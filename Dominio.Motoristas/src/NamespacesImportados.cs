// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Contexto.Motoristas.Mapeamentos { }
namespace Contexto.Motoristas.Projecoes { }
namespace Contexto.Motoristas.Projecoes.Avisos { }
namespace Contexto.Motoristas.Projecoes.Avisos.Enumeradores { }
namespace Contexto.Motoristas.Projecoes.Detalhamentos { }
namespace Contexto.Motoristas.Projecoes.Relatorios { }
namespace Dominio.Comum.Configuracoes { }
namespace Dominio.Motoristas._Base { }
namespace InfraEstrutura.Geral.Dominio.DTO { }
namespace InfraEstrutura.Geral.Dominio.Repositorios { }
