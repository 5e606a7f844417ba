#!/usr/bin/env bash
# HTTP walk through the shop's jobs, against the site started as the README starts it.
cd "$(dirname "$0")/.."
site=http://127.0.0.1:8080
work=$(mktemp -d)
passed=0 failed=0
start() {
    curl -s -o /dev/null $site/ && { echo "$site is already served: stop that site first"; exit 1; }
    ./start.sh > "$work/site.log" 2>&1 &
    pid=$!
    for i in $(seq 120); do curl -sf -o /dev/null -m 60 $site/ && return; sleep 1; done
}
stop() { kill $pid; wait $pid; sleep 1; }
# get USER PATH [curl options]: the page after redirects, with USER's cookies.
get() { local user=$1 path=$2; shift 2; curl -sL -m 60 -b "$work/$user" -c "$work/$user" "$@" "$site$path"; }
# check NAME TEXT USER PATH [curl options]: the page holds TEXT.
check() {
    local name=$1 text=$2; shift 2
    if get "$@" | grep -q -- "$text"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $name"; fi
}
# absent NAME TEXT USER PATH [curl options]: the page does not hold TEXT.
absent() {
    local name=$1 text=$2; shift 2
    if get "$@" | grep -q -- "$text"; then failed=$((failed + 1)); echo "FAILED: $name"; else passed=$((passed + 1)); fi
}
# token USER PATH: the anti-forgery field of PATH's first form, for USER.
token() { get "$@" | grep -o '__RequestVerificationToken" type="hidden" value="[^"]*' | head -1 | sed 's/" type="hidden" value="/=/'; }
logon() { get $1 /Account/LogOn -d "Email=$2&Password=$3" > /dev/null; }
trap 'stop; rm -rf "$work"' EXIT
start
ann=ann$$@example.com bob=bob$$@example.com

check "menu lists the seeded categories" "?category=Music" guest /
check "list shows its category's products" "C# in Depth" guest "/Product/List?category=Books"
check "menu marks the selected category" 'class="selected"><a href="/Product/List?category=Books"' guest "/Product/List?category=Books"
check "register" "You have succesfully created your account" ann /Account/Register -d "Email=$ann&Password=secret"
check "the page after shows the home page" "Welcome" ann /
absent "a message shows once" "succesfully" ann /
check "register the same email" "Email exisitng in database" ann /Account/Register -d "Email=$ann&Password=secret"
check "register with an empty field" "The Password field is required" ann /Account/Register -d "Email=$bob&Password="
check "wrong password" "Email or password is incorect" ann /Account/LogOn -d "Email=$ann&Password=wrong"
check "log on follows returnUrl" "<h2>Profile" ann "/Account/LogOn?ReturnUrl=%2FAccount%2FProfile" -d "Email=$ann&Password=secret"
check "profile stores changes" 'value="Ann"' ann /Account/Profile -d "FirstName=Ann&LastName=Smith&City=Oslo"
check "log out" ">Log on<" ann /Account/LogOut
check "checkout asks to log on when signed out" "<h2>Log on" guest /Cart/Checkout
logon ann "$ann" secret
get ann "/Cart/Add/1?returnUrl=%2F" > /dev/null
get ann "/Cart/Add/1?returnUrl=%2F" > /dev/null
check "cart adds and removes" "<td>1</td>" ann "/Cart/Add/3?returnUrl=%2F"
check "cart widget shows the cart" "Cart: 2 items" ann "/Cart/Remove/3?returnUrl=%2F"
check "removing an unknown product keeps the cart" "Cart: 2 items" ann /Cart/Remove/0
check "adding an unknown product keeps the cart" "Cart: 2 items" ann /Cart/Add/0
check "checkout makes an order" "ToRealized" ann /Cart/Checkout
check "checkout empties the cart" "Cart: 0 items" ann /
check "checkout of an empty cart" "Cart is empty" ann /Cart/Checkout
order=$(get ann /Cart/Orders | grep -o 'Order/[0-9]*' | tail -1)
get ann /Cart/Add/2 > /dev/null
get ann /Cart/Checkout > /dev/null
check "my order lists its lines" "<td>C# in Depth</td><td>39.9</td><td>2</td>" ann /Cart/$order
get bob /Account/Register -d "Email=$bob&Password=secret" > /dev/null
logon bob "$bob" secret
get bob /Cart/Add/2 > /dev/null
get bob /Cart/Checkout > /dev/null
check "another user's order is not found" "404" bob /Cart/$order -o /dev/null -w "%{http_code}"
check "admin pages ask anonymous users to log on" "<h2>Log on" guest /Admin/Orders
check "admin pages refuse users without the role" "no permission" bob /Admin/Orders
check "a user without the role is signed in" "Log off" bob /
absent "admin links only for administrators" "New product" bob /
logon admin admin@webstore.local admin
t=$(token admin /Admin/EditProduct)
check "admin orders page by page" "Orders?page=2" admin /Admin/Orders
check "admin order shows customer and links" "RealizeOrder/${order#Order/}" admin /Admin/$order
get admin /Admin/Realize$order -d "$t" > /dev/null
check "realize stores status, date and admin" "Status: Realized, ordered .*, realized [0-9].* by Store  Administrator" admin /Admin/$order
check "the customer sees the new status" "Status: Realized" ann /Cart/$order
printf 'photo' > "$work/photo.jpg"
check "create a product" "Product has been created" admin /Admin/EditProduct -F "$t" -F Name=Tea$$ -F Price=3 -F CategoryId=3 -F "Photo=@$work/photo.jpg"
product=$(get admin "/Product/List?category=Games" | grep -o "EditProduct/[0-9]*" | tail -1)
check "edit without a file keeps the photo" "Product/Photo/${product#EditProduct/}" admin /Admin/$product -F "$t" -F Name=Tea$$ -F Price=4 -F CategoryId=3
check "an empty name keeps the form" "The Name field is required" admin /Admin/$product -F "$t" -F Name= -F Price=4 -F CategoryId=3
check "photo" "photo" guest /Product/Photo/${product#EditProduct/}
get admin /Admin/Delete${product#Edit} > /dev/null
check "a link does not delete" "Tea$$" guest /Product/List
get admin /Admin/Delete${product#Edit} -d "$t" > /dev/null
stop
start
logon ann "$ann" secret
check "data outlives a restart" "<td>C# in Depth</td>" ann /Cart/$order
check "products are listed after a restart" "C# in Depth" guest /Product/List
absent "a deleted product stays gone" "Tea$$" guest /Product/List
echo "$passed passed, $failed failed"
[ $failed = 0 ]
