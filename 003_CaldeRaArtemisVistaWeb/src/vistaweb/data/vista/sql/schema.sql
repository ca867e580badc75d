-- Tables of the VistaWeb session-user store (PostgreSQL): the CPRS users seen at each site, and the VistA user
-- data of each HTTP session, effective from a date.
CREATE TABLE cprs_users (
    user_id          SERIAL PRIMARY KEY,
    site_id          VARCHAR(20)  NOT NULL,
    site_name        VARCHAR(100) NOT NULL DEFAULT '',
    user_duz         VARCHAR(30)  NOT NULL,
    user_name        VARCHAR(100) NOT NULL DEFAULT '',
    user_national_id VARCHAR(200) NOT NULL
);

CREATE TABLE vista_user_data (
    session_id     VARCHAR(100) NOT NULL,
    session_type   VARCHAR(100) NOT NULL DEFAULT '',
    name           VARCHAR(100) NOT NULL,
    user_id        INTEGER      NOT NULL REFERENCES cprs_users (user_id),
    effective_date TIMESTAMP    NOT NULL
);
