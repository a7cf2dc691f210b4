# make test: build, assemble the site, run every test.  make run: serve the site at http://127.0.0.1:8080/
CONFIG := Release
SITE := site
PORT := 8080

.PHONY: build site test run

build:
	dotnet build BackEnd.sln -c $(CONFIG) -nologo

# the runnable Web Site: WebSite/ as it is, libraries in bin/, the database
site: build
	rm -rf $(SITE)
	mkdir -p $(SITE)/bin
	cp OBNERIO.Bll/bin/$(CONFIG)/net48/*.dll $(SITE)/bin/
	cp -r WebSite/. $(SITE)/
	sqlite3 $(SITE)/App_Data/backend.db < $(SITE)/App_Data/Schema.sql

test: site
	if [ -d tests ]; then dotnet test tests -c $(CONFIG) -nologo; fi

run: site
	./serve.sh $(SITE) $(PORT)
