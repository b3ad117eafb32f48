// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Contexto.SetoresShape.Modelo { }
namespace Dominio.Geral.Entidades { }
namespace Dominio.SetoresShape.Componentes.Aplicacao { }
namespace Dominio.SetoresShape.ObjetoValor.Filtros { }
namespace InfraEstrutura.Geral.AcessoDados { }
namespace InfraEstrutura.Geral.Dominio.Contexto.Interfaces { }
