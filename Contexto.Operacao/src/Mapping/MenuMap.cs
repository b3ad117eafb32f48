/*
 * Maps the Menu entity to the ACESSO_MENU table in the Firebird schema for Entity Framework 6,
 * setting its key, column names, lengths and required flags. Menus form a tree: the optional
 * self-reference from ItemMenu to the parent's listaSubMenus uses CodigoMenu as foreign key, so a
 * row with a null CodigoMenu is a top-level item. These settings take effect only once this
 * configuration is added to a model builder when the context builds its model.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class MenuMap : EntityTypeConfiguration<Menu>
    {
        public MenuMap()
        {
            HasKey(t => t.Codigo);
            // Identity means the database assigns Codigo on insert and EF reads it back, so a
            // value set before saving is not sent.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Required plus max length 50 makes EF validation reject a null or longer Titulo at
            // SaveChanges, and fixed length marks the column as a fixed-width character type
            // rather than a variable one.
            Property(t => t.Titulo)
            .IsRequired()
            .IsFixedLength()
            .HasMaxLength(50);

            Property(t => t.Descricao)
                .IsFixedLength()
                .HasMaxLength(100);

            Property(t => t.Url)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(100);

            Property(t => t.ConfiguracaoIcone)
                .IsFixedLength()
                .HasMaxLength(100);

            Property(t => t.Desabilitado)
                .IsRequired()
                .IsFixedLength();

            Property(t => t.Visivel)
                .IsRequired()
                .IsFixedLength();

            Property(t => t.Mobile)
                .IsRequired()
                .IsFixedLength();

            Property(t => t.LinkExterno)
                .IsRequired()
                .IsFixedLength();

            Property(t => t.ConfiguracaoBotao)
                .IsFixedLength()
                .HasMaxLength(100);
            Property(t => t.CodigoMenu);

            Property(t => t.Silverlight)
                .HasMaxLength(1);
            Property(t => t.CodigoPerfil);

            // Table & Column Mappings
            this.ToTable("ACESSO_MENU", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Titulo).HasColumnName("TITULO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Url).HasColumnName("URL");
            this.Property(t => t.Visivel).HasColumnName("VISIVEL");
            this.Property(t => t.CodigoMenu).HasColumnName("CODIGO_MENU");
            this.Property(t => t.ConfiguracaoIcone).HasColumnName("CONFIGURACAO_ICONE");
            // The property name differs from its column here: ConfiguracaoBotao is stored in
            // CONFIGURACAO_DIV.
            this.Property(t => t.ConfiguracaoBotao).HasColumnName("CONFIGURACAO_DIV");
            this.Property(t => t.Desabilitado).HasColumnName("DESABILITADO");
            this.Property(t => t.Mobile).HasColumnName("MOBILE");
            this.Property(t => t.LinkExterno).HasColumnName("LINKEXTERNO");
            this.Property(t => t.Silverlight).HasColumnName("SILVERLIGHT");
            this.Property(t => t.CodigoPerfil).HasColumnName("CODIGO_PERFIL");


            // Relationships
            this.HasOptional(t => t.ItemMenu)
                .WithMany(t => t.listaSubMenus).HasForeignKey(d => d.CodigoMenu);


        }
    }
}
