-- Base de dados de sistema (dbinfoco): siglas das empresas, utilizadores e os seus acessos às aplicações.
-- As palavras passe são guardadas e comparadas tal como estão.
create table siglas (
  cod_sigla char(10) not null,
  desc_sigla char(50),
  g3_sigla char(1),
  pass_sigla char(20),
  validade_sigla datetime,
  constraint pk_siglas primary key (cod_sigla));
create table utilizadores (
  cod_util char(20) not null,
  nome_util char(50),
  pass_util char(20),
  constraint pk_utilizadores primary key (cod_util));
-- acesso_ac é o número de acesso da aplicação (clsWFAP._AcessoNumber), e 0 dá acesso a todas
create table acessos (
  cod_util char(20) not null,
  acesso_ac int not null,
  constraint pk_acessos primary key (cod_util, acesso_ac));
