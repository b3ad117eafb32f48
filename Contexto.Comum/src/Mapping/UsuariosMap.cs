/*
 * Entity Framework fluent mapping of Usuario onto USUARIOS in the Firebird schema. It first sets
 * the identity key and column facets: length limits and required one-character flags. It then
 * binds each property to its column and finally makes every user depend on one Empresa and one
 * TipoUsuario. Property(t => x) returns the same configuration for the same property each time, so
 * the facet calls and the column-name calls combine no matter their order.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    public class UsuariosMap : EntityTypeConfiguration<Usuario>
    {
        public UsuariosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Length limits: Nome up to 250 characters, Senha and SenhaDataSul up to 128,
            // UsuarioDataSul and Email up to 64.
            this.Property(t => t.Nome)
                .HasMaxLength(250);

            this.Property(t => t.Senha)
                .HasMaxLength(128);

            // Apagado and the four other flags below are required and fixed at one character, so a
            // null value is not accepted for any of them.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.UsuarioDataSul)
                .HasMaxLength(64);

            this.Property(t => t.SenhaDataSul)
                .HasMaxLength(128);

            this.Property(t => t.VisualizaMsgSetores)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VisualizaMsgCHAT)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VisualizaAlarmesVeiculos)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Email)
                .HasMaxLength(64);

            this.Property(t => t.IsRestrict)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // CodigoTipoUsuario is also the foreign key of the required TipoUsuario relationship
            // at the end.
            this.Property(t => t.CodigoTipoUsuario)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Senha).HasColumnName("SENHA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // NivelAcesso and CodigoEmpresa get only a column name and no facet.
            this.Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
            this.Property(t => t.UsuarioDataSul).HasColumnName("USUARIO_DATASUL");
            this.Property(t => t.SenhaDataSul).HasColumnName("SENHA_DATASUL");

            this.Property(t => t.VisualizaMsgSetores).HasColumnName("VISUALIZA_MSG_SETORES");
            this.Property(t => t.VisualizaMsgCHAT).HasColumnName("VISUALIZA_MSG_CHAT");
            this.Property(t => t.VisualizaAlarmesVeiculos).HasColumnName("VISUALIZA_ALARMES_VEICULOS");
            this.Property(t => t.Email).HasColumnName("EMAIL");
            // The property and column names differ: IsRestrict is stored in BLOQUEIO_ACESSO.
            this.Property(t => t.IsRestrict).HasColumnName("BLOQUEIO_ACESSO");

            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Usuarios)
                .HasForeignKey(d => d.CodigoEmpresa);
            // Both relationships are required, so a user row needs an existing Empresa and
            // TipoUsuario. Each user also appears in the Usuarios collection on that side.
            this.HasRequired(t => t.TipoUsuario)
                .WithMany(t => t.Usuarios)
                .HasForeignKey(d => d.CodigoTipoUsuario);
        }
    }
}
